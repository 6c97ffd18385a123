/*
 * Collects a user name and key number through a dialog and, when the key passes validation, saves
 * and registers it. SolicitaDatosDeRegistracion builds and shows the dialog, then keeps its two
 * text boxes in fields that the focus handler and the Registrar button handler later read. The key
 * box's Tag text serves as a placeholder: it is shown when the box is empty, cleared on focus and
 * put back when the box is left blank.
 */
using System;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Runtime;
using ZENVEFEN.Capataz.Comunicacion.Mob.Android;
using ZENVEFEN.Capataz.Modelo.Mob;
using ZENVEFEN.Capataz.Negocio.Mob;

namespace ZENVEFEN.Capataz.Presentacion.Mob.Android
{
    public class RegistracionController:Activity
    {
		/// <summary>
		/// Context used both to inflate and show the dialog and to show message boxes.
		/// </summary>
		private Context contexto;  
		private EditText txtNombreUsuario;
		private EditText txtNroLlave;
		
        public RegistracionController(Context context)
        {
			contexto = context;
        }
        #region SolicitaDatosDeRegistracion
        public void SolicitaDatosDeRegistracion(string nroLlave,string nomUsuario)
        {
            LayoutInflater layoutFactory = LayoutInflater.From(contexto);
            View view = layoutFactory.Inflate(Resource.Layout.amdRegistracion, null);
            using (AlertDialog.Builder alert = new AlertDialog.Builder(contexto))
            {
                alert.SetPositiveButton("Registrar", IngresarOnClick);
                alert.SetNegativeButton("Cancelar", (EventHandler<DialogClickEventArgs>)null);
                alert.SetView(view);
                alert.SetInverseBackgroundForced(true);
                alert.SetCancelable(true);
                alert.Create().Show();
            }

            // These fields must be set before Registrar can be pressed, since IngresarOnClick
            // reads both of them.
            txtNombreUsuario = view.FindViewById<EditText>(Resource.Id.txtNombreUsuario);
            txtNombreUsuario.Text = nomUsuario;
            txtNroLlave = view.FindViewById<EditText>(Resource.Id.txtNroLlave);
            // A null or whitespace key shows the Tag text instead, so the box never starts empty.
            if (string.IsNullOrWhiteSpace(nroLlave))
            {
                txtNroLlave.Text = txtNroLlave.Tag.ToString();
            }
            else
            {
                txtNroLlave.Text = nroLlave;
            }
            txtNroLlave.FocusChange += txtNroLlave_FocusChange;
        }
        #endregion

        #region txtNroLlave_FocusChange
        /// <summary>
        /// Gaining focus with text equal to Tag empties the box; losing focus with blank text
        /// restores the Tag text.
        /// </summary>
        void txtNroLlave_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            if (e.HasFocus)
            {
                if (txtNroLlave.Text == txtNroLlave.Tag.ToString())
                {
                    txtNroLlave.Text = "";
                }
            }
            if(!e.HasFocus)
            {
                if (string.IsNullOrWhiteSpace(txtNroLlave.Text))
                {
                    txtNroLlave.Text = txtNroLlave.Tag.ToString();
                }
            }
        }
        #endregion

        private void IngresarOnClick(object sender, EventArgs eventArgs)
        {
            // An empty or whitespace name stops here with a message, and nothing is saved.
            if(string.IsNullOrWhiteSpace(txtNombreUsuario.Text))
            {
                Comunes.MsgBox("Nombre de usuario no puede ser vacío!", contexto);
                return;
            }
            // Turns the placeholder into an empty string so the Tag text is never validated as a
            // key.
            if(txtNroLlave.Text==txtNroLlave.Tag.ToString())
            {
                txtNroLlave.Text = "";
            }
            
            if(LlaveUsuario.ValidaNroLlave(txtNroLlave.Text))
            {
                var llave = new LlaveUsuario
                    {
                        Usuario=txtNombreUsuario.Text,
                        Llave=txtNroLlave.Text
                    };
                // The key is saved first and then registered.
                GestorDeLlavesUsu.Guardar(llave);

                GestorDeLlavesUsu.Registrar(llave);
            }
            else
            {
                Comunes.MsgBox(string.Format("{0}{1}{2}",txtNroLlave.Text, Environment.NewLine, @"Formato incorrecto del Número de Llave. Debe ser 999X9999 ó 999X-99999"), contexto);
            }
        }

    }
}
