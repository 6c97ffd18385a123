// Stand-in for Xamarin.Android's Mono.Android bindings, namespaces Android.Widget and Android.Graphics:
// the widgets as the app uses them.
using System;
using Android.Graphics;
using Android.Views;

namespace Android.Widget
{
	public class TextView : View
	{
		string text = "";

		public string Text { get => text; set => text = value ?? ""; }
		public TypefaceStyle Style { get; private set; }

		/// <summary>
		/// This stub keeps only the style and ignores the Typeface object.
		/// </summary>
		public void SetTypeface(Typeface tf, TypefaceStyle style) => Style = style;
	}

	public class EditText : TextView { }

	public class Button : TextView { }

	public class RadioButton : Button
	{
		/// <summary>
		/// In this stub a radio button is checked only when its parent RadioGroup has its id
		/// checked, so a button outside a group is never checked, whereas Android keeps each
		/// button's own checked state.
		/// </summary>
		public bool Checked => (Parent as RadioGroup)?.CheckedRadioButtonId == Id;

		public override bool PerformClick()
		{
			(Parent as RadioGroup)?.Check(Id);
			return base.PerformClick();
		}
	}

	public class RadioGroup : ViewGroup
	{
		public int CheckedRadioButtonId { get; private set; } = -1;
		public event EventHandler<CheckedChangeEventArgs> CheckedChange;

		public void Check(int id)
		{
			if (id == CheckedRadioButtonId)
				return;
			CheckedRadioButtonId = id;
			CheckedChange?.Invoke(this, new CheckedChangeEventArgs(id));
		}

		public class CheckedChangeEventArgs : EventArgs
		{
			public CheckedChangeEventArgs(int checkedId) { CheckedId = checkedId; }
			public int CheckedId { get; }
		}
	}

	public class ImageView : View
	{
		public int ImageResource { get; private set; }
		public void SetImageResource(int resId) => ImageResource = resId;
	}

	public abstract class BaseAdapter
	{
		public abstract int Count { get; }
		public abstract long GetItemId(int position);
		public abstract View GetView(int position, View convertView, ViewGroup parent);
	}

	public abstract class BaseAdapter<T> : BaseAdapter
	{
		public abstract T this[int position] { get; }
	}

	public class AdapterView : ViewGroup
	{
		public event EventHandler<ItemClickEventArgs> ItemClick;
		public event EventHandler<ItemLongClickEventArgs> ItemLongClick;

		public bool PerformItemClick(View view, int position, long id)
		{
			ItemClick?.Invoke(this, new ItemClickEventArgs(this, view, position, id));
			return ItemClick != null;
		}

		public bool PerformItemLongClick(View view, int position, long id)
		{
			ItemLongClick?.Invoke(this, new ItemLongClickEventArgs(this, view, position, id));
			return ItemLongClick != null;
		}

		public class ItemClickEventArgs : EventArgs
		{
			public ItemClickEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
			public AdapterView Parent { get; }
			public View View { get; }
			public int Position { get; }
			public long Id { get; }
		}

		public class ItemLongClickEventArgs : ItemClickEventArgs
		{
			public ItemLongClickEventArgs(AdapterView parent, View view, int position, long id) : base(parent, view, position, id) { }
		}
	}

	public class ListView : AdapterView
	{
		public BaseAdapter Adapter { get; set; }
	}
}

namespace Android.Graphics
{
	public enum TypefaceStyle { Normal, Bold, Italic, BoldItalic }

	public class Typeface { }
}
