#pragma warning disable 1591

namespace ZENVEFEN.Capataz.Presentacion.Mob.Android {
	
	
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource {
		static Resource() {
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		
		public static void UpdateIdValues() {
			Gcm.Client.Resource.String.library_name = 2130968576;
			ZENVEFEN.Capataz.Comunicacion.Mob.Android.Resource.Drawable.ic_launcher_capataz = 2130837504;
			ZENVEFEN.Capataz.Comunicacion.Mob.Android.Resource.String.library_name = 2130968576;
			ZENVEFEN.Capataz.Modelo.Mob.Resource.Drawable.ic_launcher_capataz = 2130837504;
			ZENVEFEN.Capataz.Modelo.Mob.Resource.String.library_name = 2130968576;
			ZENVEFEN.Capataz.Negocio.Mob.Resource.Drawable.ic_launcher_capataz = 2130837504;
			ZENVEFEN.Capataz.Negocio.Mob.Resource.Drawable.Icon = 2130837505;
			ZENVEFEN.Capataz.Negocio.Mob.Resource.String.library_name = 2130968576;
		}
		
		public partial class Attribute {
			
			static Attribute() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute() {
			}
		}
		
		public partial class Drawable {
			
			// aapt resource value: 0x7f020000
			public const int ic_launcher_capataz = 2130837504;
			
			// aapt resource value: 0x7f020001
			public const int Icon = 2130837505;
			
			// aapt resource value: 0x7f020002
			public const int leido = 2130837506;
			
			// aapt resource value: 0x7f020003
			public const int mensaje = 2130837507;
			
			// aapt resource value: 0x7f020004
			public const int msjleido = 2130837508;
			
			static Drawable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
		}
		
		public partial class Id {
			
			// aapt resource value: 0x7f050033
			public const int Antiguedad = 2131034163;
			
			// aapt resource value: 0x7f050035
			public const int CodBarra = 2131034165;
			
			// aapt resource value: 0x7f05002a
			public const int LayoutTitulo = 2131034154;
			
			// aapt resource value: 0x7f050002
			public const int Llave = 2131034114;
			
			// aapt resource value: 0x7f050004
			public const int Registracion = 2131034116;
			
			// aapt resource value: 0x7f050034
			public const int Sinonimo = 2131034164;
			
			// aapt resource value: 0x7f050000
			public const int Usuario = 2131034112;
			
			// aapt resource value: 0x7f050040
			public const int botonDesregistrar = 2131034176;
			
			// aapt resource value: 0x7f050041
			public const int botonRegistrar = 2131034177;
			
			// aapt resource value: 0x7f050026
			public const int bttnConfig = 2131034150;
			
			// aapt resource value: 0x7f05002d
			public const int bttnConsultar = 2131034157;
			
			// aapt resource value: 0x7f05002e
			public const int bttnLimpiar = 2131034158;
			
			// aapt resource value: 0x7f050024
			public const int bttnNotificaciones = 2131034148;
			
			// aapt resource value: 0x7f050025
			public const int bttnStkArt = 2131034149;
			
			// aapt resource value: 0x7f05000a
			public const int cantidadNotificaciones = 2131034122;
			
			// aapt resource value: 0x7f050008
			public const int cmdDesregistrar = 2131034120;
			
			// aapt resource value: 0x7f050007
			public const int cmdRegistrar = 2131034119;
			
			// aapt resource value: 0x7f050012
			public const int datosLlaveUsu = 2131034130;
			
			// aapt resource value: 0x7f050020
			public const int editTextMensaje = 2131034144;
			
			// aapt resource value: 0x7f050021
			public const int imageEstado = 2131034145;
			
			// aapt resource value: 0x7f050011
			public const int imageView1 = 2131034129;
			
			// aapt resource value: 0x7f050042
			public const int labelRegistrado = 2131034178;
			
			// aapt resource value: 0x7f050038
			public const int lblAdi1 = 2131034168;
			
			// aapt resource value: 0x7f05003b
			public const int lblAdi2 = 2131034171;
			
			// aapt resource value: 0x7f05003e
			public const int lblAdi3 = 2131034174;
			
			// aapt resource value: 0x7f050030
			public const int lblResultado = 2131034160;
			
			// aapt resource value: 0x7f05001e
			public const int lineaHorizontal = 2131034142;
			
			// aapt resource value: 0x7f050037
			public const int linearLayout1 = 2131034167;
			
			// aapt resource value: 0x7f05003a
			public const int linearLayout2 = 2131034170;
			
			// aapt resource value: 0x7f05003d
			public const int linearLayout3 = 2131034173;
			
			// aapt resource value: 0x7f050031
			public const int linearLayout4 = 2131034161;
			
			// aapt resource value: 0x7f05002c
			public const int linearLayoutComandos = 2131034156;
			
			// aapt resource value: 0x7f050029
			public const int linearLayoutEnScroll = 2131034153;
			
			// aapt resource value: 0x7f050017
			public const int linearLayout_01 = 2131034135;
			
			// aapt resource value: 0x7f050018
			public const int linearLayout_02 = 2131034136;
			
			// aapt resource value: 0x7f05001a
			public const int linearLayout_03 = 2131034138;
			
			// aapt resource value: 0x7f05001c
			public const int linearLayout_04 = 2131034140;
			
			// aapt resource value: 0x7f050027
			public const int lwMensajes = 2131034151;
			
			// aapt resource value: 0x7f050043
			public const int myRadioGroup = 2131034179;
			
			// aapt resource value: 0x7f050014
			public const int nombreUsuario = 2131034132;
			
			// aapt resource value: 0x7f050016
			public const int nroLlave = 2131034134;
			
			// aapt resource value: 0x7f05000b
			public const int radioGroup = 2131034123;
			
			// aapt resource value: 0x7f05000c
			public const int radio_01 = 2131034124;
			
			// aapt resource value: 0x7f05000d
			public const int radio_02 = 2131034125;
			
			// aapt resource value: 0x7f05000e
			public const int radio_03 = 2131034126;
			
			// aapt resource value: 0x7f05000f
			public const int radio_04 = 2131034127;
			
			// aapt resource value: 0x7f050010
			public const int radio_05 = 2131034128;
			
			// aapt resource value: 0x7f050028
			public const int scrollView1 = 2131034152;
			
			// aapt resource value: 0x7f05001f
			public const int scrollView_01 = 2131034143;
			
			// aapt resource value: 0x7f050032
			public const int tboxCodigoArticulo = 2131034162;
			
			// aapt resource value: 0x7f050039
			public const int tboxDescAdi1 = 2131034169;
			
			// aapt resource value: 0x7f05003c
			public const int tboxDescAdi2 = 2131034172;
			
			// aapt resource value: 0x7f05003f
			public const int tboxDescAdi3 = 2131034175;
			
			// aapt resource value: 0x7f050036
			public const int tboxDescripcionArticulo = 2131034166;
			
			// aapt resource value: 0x7f050013
			public const int textView1 = 2131034131;
			
			// aapt resource value: 0x7f050015
			public const int textView2 = 2131034133;
			
			// aapt resource value: 0x7f05002f
			public const int textView5 = 2131034159;
			
			// aapt resource value: 0x7f05002b
			public const int titulo = 2131034155;
			
			// aapt resource value: 0x7f050009
			public const int txtCantidad = 2131034121;
			
			// aapt resource value: 0x7f050023
			public const int txtEntidad = 2131034147;
			
			// aapt resource value: 0x7f05001d
			public const int txtEnviadoPor = 2131034141;
			
			// aapt resource value: 0x7f050019
			public const int txtEvento = 2131034137;
			
			// aapt resource value: 0x7f05001b
			public const int txtFecha = 2131034139;
			
			// aapt resource value: 0x7f050022
			public const int txtHora = 2131034146;
			
			// aapt resource value: 0x7f050003
			public const int txtLlave = 2131034115;
			
			// aapt resource value: 0x7f050044
			public const int txtNombreUsuario = 2131034180;
			
			// aapt resource value: 0x7f050045
			public const int txtNroLlave = 2131034181;
			
			// aapt resource value: 0x7f050005
			public const int txtRegistracion = 2131034117;
			
			// aapt resource value: 0x7f050006
			public const int txtToolTipRegistracion = 2131034118;
			
			// aapt resource value: 0x7f050001
			public const int txtUsuario = 2131034113;
			
			// aapt resource value: 0x7f050046
			public const int txtViewCantNotificaciones = 2131034182;
			
			// aapt resource value: 0x7f050047
			public const int txtViewDetalle = 2131034183;
			
			// aapt resource value: 0x7f050048
			public const int txtViewLlave = 2131034184;
			
			// aapt resource value: 0x7f050049
			public const int txtViewUsuario = 2131034185;
			
			static Id() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
		}
		
		public partial class Layout {
			
			// aapt resource value: 0x7f030007
			public const int amdRegistracion = 2130903047;
			
			// aapt resource value: 0x7f030000
			public const int Configuracion = 2130903040;
			
			// aapt resource value: 0x7f030008
			public const int configuraciones = 2130903048;
			
			// aapt resource value: 0x7f030001
			public const int datosLlaveUsu = 2130903041;
			
			// aapt resource value: 0x7f030002
			public const int DetalleMensaje = 2130903042;
			
			// aapt resource value: 0x7f030003
			public const int itemMensaje = 2130903043;
			
			// aapt resource value: 0x7f030004
			public const int Menu = 2130903044;
			
			// aapt resource value: 0x7f030005
			public const int Notificaciones = 2130903045;
			
			// aapt resource value: 0x7f030006
			public const int StockArticulo = 2130903046;
			
			static Layout() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		public partial class String {
			
			// aapt resource value: 0x7f040001
			public const int app_name = 2130968577;
			
			// aapt resource value: 0x7f040006
			public const int configuraciones = 2130968582;
			
			// aapt resource value: 0x7f040003
			public const int det_mens = 2130968579;
			
			// aapt resource value: 0x7f040005
			public const int detalle_mensaje = 2130968581;
			
			// aapt resource value: 0x7f040000
			public const int library_name = 2130968576;
			
			// aapt resource value: 0x7f040007
			public const int lista_notificaciones = 2130968583;
			
			// aapt resource value: 0x7f040002
			public const int notificaciones = 2130968578;
			
			// aapt resource value: 0x7f040004
			public const int stk_art = 2130968580;
			
			static String() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
	}
}
#pragma warning restore 1591
