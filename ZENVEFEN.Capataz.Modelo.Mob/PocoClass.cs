/*
 * Gives every model class a ToString that lists all public properties as name=value pairs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace ZENVEFEN.Capataz.Modelo.Mob
{
    public abstract class PocoClass
    {
        public override string ToString()
        {
            var txt = string.Format("{0} {{", GetType().Name);
            List<PropertyInfo> propiedades = GetType().GetProperties().ToList();
            // Uses reflection order, producing text like "Configuracion { Id=3,
            // CantidadNotificaciones=5 }"; a null property prints as empty.
            propiedades.ForEach(p => txt = string.Format("{0} {1}={2},", txt, p.Name, p.GetValue(this)));
            txt = txt.TrimEnd(',');
            txt += " }";
            return txt;
        }
    }
}
