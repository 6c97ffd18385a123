/*
 * Declares property marker attributes with the same names as SQLite-net's own; the model classes
 * here name theirs in full, such as SQLite.PrimaryKey, to pick the library versions.
 */
using System;
using SQLite;

namespace ZENVEFEN.Capataz.Modelo.Mob
{
    [AttributeUsage(AttributeTargets.Property)]
    public class PrimaryKeyAttribute : Attribute
    {
    }
    [AttributeUsage(AttributeTargets.Property)]
    public class AutoIncrementAttribute : System.Attribute { }
    
    [AttributeUsage(AttributeTargets.Property)]
    public class IgnoreAttribute : System.Attribute { }

    [AttributeUsage(AttributeTargets.Property)]
    public class UniqueAttribute : IndexedAttribute
    {
        /// <summary>
        /// Always reports Unique and ignores assigned values.
        /// </summary>
        public override bool Unique { get { return true; } set { } }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class NotNullAttribute : System.Attribute { }
  
}
