/*
 * Gives each entity type T a set of SQLite operations on one database file, CapatazMobile.db, in
 * the app's personal folder. The static constructor runs once for each closed CrudClass<T> before
 * its first use and creates T's table. Every operation opens its own connection and disposes it
 * when done. Insert, update and delete go through ConectaEjecutaCUD, which logs a SQLiteException
 * and returns false, while the select and count methods let exceptions reach the caller.
 */
using System;
using System.Linq;
using System.Reflection;
using ZENVEFEN.Capataz.Modelo.Mob;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Android.Util;
using SQLite;

namespace ZENVEFEN.Capataz.Datos.Mob
{
    public static class CrudClass<T> where T : new()
    {
        private static string _dbFolder;
        private static string _pathToDatabase;

        private static string GenTagLog()
        {
            // Frame 1 is the method that called this helper, so the tag names the caller's
            // declaring type.
            return "### " + new StackFrame(1).GetMethod().DeclaringType.Name;
        }

        static CrudClass()
        {
            _dbFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            _pathToDatabase = Path.Combine(_dbFolder, "CapatazMobile.db");
            // A SQLiteException here is only logged; any other exception escapes the static
            // constructor and leaves this CrudClass<T> unusable.
            CreateDatabase(_pathToDatabase);
        }

        private static void CreateDatabase(string path)
        {
            var pref = "%%% ";
            try
            {
                using (var conn = new SQLiteConnection(path))
                {
                    conn.CreateTable<T>();
                }
                pref += String.Format("Tabla {0} creada en {1}", typeof(T).Name, path);
            }
            catch (SQLiteException ex)
            {
                pref += ex.Message;
            }
            Log.Debug(GenTagLog(), pref);
        }

        public static bool InsertUpdate(T data)
        {
            return
            ConectaEjecutaCUD(data, MethodInfo.GetCurrentMethod().Name, (conn, datos, pref) =>
            {
                // Update matches on T's primary key and returns the affected row count; 0 means no
                // such row exists, so the object is inserted.
                if (conn.Update(data) == 0) conn.Insert(data);
                Log.Debug(GenTagLog(), String.Format("{0} Dato {1} Insertado/Actualizado en Tabla {2}", pref, data, typeof(T).Name));
                return true;
            });
        }

        public static bool Update(T data)
        {
            return
                ConectaEjecutaCUD(data, MethodInfo.GetCurrentMethod().Name,
                (conn, datos, pref) =>
                {
                    // The row count is ignored, so true only means no SQLiteException was thrown,
                    // even when no row had this key.
                    conn.Update(datos);
                    Log.Debug(GenTagLog(), String.Format("{0} Dato {1} Actualizado en Tabla {2}", pref, data, typeof(T).Name));
                    return true;
                });

        }

        public static bool Delete(T data)
        {
            return
                ConectaEjecutaCUD(data, MethodInfo.GetCurrentMethod().Name,
                (conn, datos, pref) =>
                {
                    conn.Delete(datos);
                    Log.Debug(GenTagLog(), String.Format("{0} Dato {1} Eliminado en Tabla {2}", pref, data, typeof(T).Name));
                    return true;
                });
        }

        private static bool ConectaEjecutaCUD(T data, string nombreMetodo, Func<SQLiteConnection, T, string, bool> predicado)
        {
            var resultadoOk = false;
            // GetCurrentMethod runs in the public caller, so the prefix reads, for example, "###
            // Update ###".
            var pref = String.Format("### {0} ###", nombreMetodo);
            try
            {
                using (var conn = new SQLiteConnection(_pathToDatabase))
                {
                    resultadoOk = predicado(conn, data, pref);
                }
            }
            catch (SQLiteException ex)
            {
                Log.Debug(GenTagLog(), String.Format("{0} {1}", pref, ex.Message));
            }
            // Stays false only when a SQLiteException was caught; other exceptions propagate.
            return resultadoOk;
        }

        public static bool InsertUpdateAllData(IEnumerable<T> dataEnum)
        {
            var retorno = false;
            string pref = String.Format("### {0} ### ", MethodInfo.GetCurrentMethod().Name);
            try
            {
                using (var conn = new SQLiteConnection(_pathToDatabase))
                {
                    // All upserts share one transaction, so a failure on any item rolls back the
                    // whole batch and leaves the return value false.
                    conn.RunInTransaction(() => { foreach (var data in dataEnum) if (conn.Update(data) == 0) conn.Insert(data); });
                    // Counting enumerates dataEnum a second time; for three items the log reads "3
                    // Insertados/Actualizados".
                    Log.Debug(GenTagLog(), String.Format("{0} {1} Insertados/Actualizados en Tabla {2}", pref, dataEnum.ToList().Count(), typeof(T).Name));
                    retorno = true;
                }
            }
            catch (SQLiteException ex)
            {
                Log.Debug(GenTagLog(), String.Format("{0} {1}", pref, ex.Message));
            }
            return retorno;
        }

        public static List<T> SelectAll()
        {
            using (var conn = new SQLiteConnection(_pathToDatabase))
            {
                return conn.Table<T>().ToList();
            }
        }

        public static List<T> SelectWhere(Func<T, bool> where)
        {
            using (var conn = new SQLiteConnection(_pathToDatabase))
            {
                // A Func cannot become an expression, so Enumerable.Where runs: every row is read
                // and filtered in memory.
                return conn.Table<T>().Where(where).ToList();
            }
        }

        public static int FindNumberRecords()
        {
            using (var conn = new SQLiteConnection(_pathToDatabase))
            {
                return conn.Table<T>().Count();
            }
        }

        public static int FindNumberRecords(Func<T, bool> where)
        {
            using (var conn = new SQLiteConnection(_pathToDatabase))
            {
                // As in SelectWhere, rows are loaded and counted in memory, while the
                // parameterless overload counts inside the query.
                return conn.Table<T>().Count(where);
            }
        }
    }
}
