/*
 * Looks up an article's stock balance from the code, the description and three additional
 * descriptions typed on the screen, and shows the article with its balance and a stock level.
 * OnCreate binds the fields and both buttons. The consult button hands the fields to
 * CrudDeStockDeArticulos.GetSaldo and classifies the balance with GetEstadoConsulta. The clear
 * button empties the fields. Every path writes its outcome through MuestraResultado into
 * lblResultado.
 */
using System;
using Android.App;
using Android.OS;
using Android.Widget;
using ZENVEFEN.Capataz.Modelo.Mob;
using ZENVEFEN.Capataz.Datos.Mob;

namespace ZENVEFEN.Capataz.Presentacion.Mob.Android
{
	[Activity (Label = "@string/stk_art")]
	public class StockArticuloActivity : Activity
	{
		private EditText tboxCodigoArticulo, tboxDescripcionArticulo, tboxDescAdi1, tboxDescAdi2, tboxDescAdi3;
		private TextView lblResultado;

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);

			SetContentView (Resource.Layout.StockArticulo);

			tboxCodigoArticulo = FindViewById<EditText> (Resource.Id.tboxCodigoArticulo);
			tboxDescripcionArticulo = FindViewById<EditText> (Resource.Id.tboxDescripcionArticulo);
			tboxDescAdi1 = FindViewById<EditText> (Resource.Id.tboxDescAdi1);
			tboxDescAdi2 = FindViewById<EditText> (Resource.Id.tboxDescAdi2);
			tboxDescAdi3 = FindViewById<EditText> (Resource.Id.tboxDescAdi3);
			lblResultado = FindViewById<TextView> (Resource.Id.lblResultado);

			FindViewById<Button> (Resource.Id.bttnConsultar).Click += OnBotonConsultarClick;
			FindViewById<Button> (Resource.Id.bttnLimpiar).Click += OnBotonLimpiarClick;

			// With empty text the label shows only the state name, "Normal", because
			// MuestraResultado trims the leading space.
			MuestraResultado (EstadoConsulta.Normal, "");
		}

		void OnBotonConsultarClick (object sender, EventArgs e)
		{
			MuestraResultado (EstadoConsulta.Consultando, "");

			// La pantalla no tiene depósito: se consulta en todos
			var stock = new CrudDeStockDeArticulos ().GetSaldo ("", tboxCodigoArticulo.Text, tboxDescripcionArticulo.Text,
				tboxDescAdi1.Text, tboxDescAdi2.Text, tboxDescAdi3.Text);

			// A null Codigo marks a failed lookup, and Descripcion then carries the message shown
			// as the error.
			if (stock.Articulo.Codigo == null)
				MuestraResultado (EstadoConsulta.Error, stock.Articulo.Descripcion);
			else
				MuestraResultado (GetEstadoConsulta (stock), String.Format ("{0} {1} Saldo={2}", stock.Articulo.Codigo, stock.Articulo.Descripcion, stock.Saldo));
		}

		void OnBotonLimpiarClick (object sender, EventArgs e)
		{
			tboxCodigoArticulo.Text = "";
			tboxDescripcionArticulo.Text = "";
			tboxDescAdi1.Text = "";
			tboxDescAdi2.Text = "";
			tboxDescAdi3.Text = "";
			MuestraResultado (EstadoConsulta.Normal, "");
		}

		/// <summary>
		/// The order of the checks matters: zero is tested before the minimum. With StockMin 10 and
		/// StockMax 50, a balance of 0 gives StockCero, 5 gives StockBajo, 50 gives StockMedio
		/// because the upper bound is inclusive, and 51 gives StockAlto.
		/// </summary>
		static EstadoConsulta GetEstadoConsulta (StockDeArticulo stock)
		{
			if (stock.Saldo == 0)
				return EstadoConsulta.StockCero;
			if (stock.Saldo < stock.Articulo.StockMin)
				return EstadoConsulta.StockBajo;
			if (stock.Saldo <= stock.Articulo.StockMax)
				return EstadoConsulta.StockMedio;
			return EstadoConsulta.StockAlto;
		}

		void MuestraResultado (EstadoConsulta estado, string texto)
		{
			// The text comes first and the state name second, so "X1 TORNILLO Saldo=3" with
			// StockBajo reads "X1 TORNILLO Saldo=3 StockBajo".
			lblResultado.Text = String.Format ("{0} {1}", texto, estado).TrimStart ();
		}
	}
}
