/*
 * Binds a list of Mensaje objects to list rows. Each row shows the title, the date in short "g"
 * format, an age text and the sender, and the title style and status icon depend on whether the
 * message has been read. The adapter reads the caller's list directly, so the caller builds a new
 * adapter whenever it replaces that list.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;
using ZENVEFEN.Capataz.Modelo.Mob;

namespace ZENVEFEN.Capataz.Presentacion.Mob.Android
{
	public class AdapterItemMensaje :BaseAdapter<Mensaje>
	{
		readonly IList<Mensaje> itemsMensaje;
		readonly Activity context;
		public AdapterItemMensaje (Activity context, IList<Mensaje> items) 
		{
			this.context = context;
			this.itemsMensaje = items;
		}
		/// <summary>
		/// The row id is just the position, so ids shift when an earlier item is removed.
		/// </summary>
		public override long GetItemId (int position)
		{
			return position;
		}
		public override View GetView (int position, View convertView, ViewGroup parent)
		{			
			var item = itemsMensaje[position];

			var view = convertView;
			// Android passes a recycled row when one is available, and a new row is inflated only
			// when none is given.
			if (view == null)
				view = context.LayoutInflater.Inflate(Resource.Layout.itemMensaje, null);

			var imgEstado = view.FindViewById<ImageView>(Resource.Id.imageEstado);
			var txtEvento = view.FindViewById<TextView> (Resource.Id.txtEvento);
			var txtFecha = view.FindViewById<TextView> (Resource.Id.txtFecha);
			txtFecha.Text = item.Fecha.ToString ("g");
			var txtAntiguedad = view.FindViewById<TextView>(Resource.Id.txtHora);
			txtAntiguedad.Text = Comunes.GenStringAntiguedad (item.Fecha);
			var txtMsgDesde = view.FindViewById<TextView>(Resource.Id.txtEntidad);
			txtMsgDesde.Text = String.Format("Desde: {0}", item.EnviadoPor);

			txtEvento.Text = item.Titulo;
			// Both branches set the typeface and the icon because a recycled row can still carry
			// the read state of the item it showed before.
			if (item.Leido) {
				txtEvento.SetTypeface (null, global::Android.Graphics.TypefaceStyle.Italic);
				imgEstado.SetImageResource(Resource.Drawable.leido);
			} else {
				txtEvento.SetTypeface (null, global::Android.Graphics.TypefaceStyle.Bold);
				imgEstado.SetImageResource(Resource.Drawable.mensaje);
			}

			return view;
		}
		public override int Count
		{
			get { return itemsMensaje.Count; }
		}
		public override Mensaje this[int position] {
			get { return itemsMensaje [position]; }
		} 
	}
}
