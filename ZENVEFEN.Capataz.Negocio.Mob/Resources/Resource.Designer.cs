#pragma warning disable 1591

namespace ZENVEFEN.Capataz.Negocio.Mob
{
[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
public class Resource {
    
    static Resource() {
        global::Android.Runtime.ResourceIdManager.UpdateIdValues();
    }
    
    public class Attribute {
        
        static Attribute() {
            global::Android.Runtime.ResourceIdManager.UpdateIdValues();
        }
        
        private Attribute() {
        }
    }
    
    public class Drawable {
        
        public static int ic_launcher_capataz = 2130837504;
        
        public static int Icon = 2130837505;
        
        static Drawable() {
            global::Android.Runtime.ResourceIdManager.UpdateIdValues();
        }
        
        private Drawable() {
        }
    }
    
    public class String {
        
        // aapt resource value: 0x7f030000
        public static int library_name = 2130903040;
        
        static String() {
            global::Android.Runtime.ResourceIdManager.UpdateIdValues();
        }
        
        private String() {
        }
    }
}
}
#pragma warning restore 1591
