// Stand-in for Xamarin.Android's Mono.Android bindings, namespace Android.Views: views, view groups,
// the layout inflater (which builds the app's layout files through the stand-in device) and the window.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;

namespace Android.Views
{
	public class View
	{
		static View focused;

		public int Id { get; set; } = -1;
		public object Tag { get; set; }
		public ViewGroup Parent { get; internal set; }

		public event EventHandler Click;
		public event EventHandler<FocusChangeEventArgs> FocusChange;

		public virtual bool PerformClick()
		{
			Click?.Invoke(this, EventArgs.Empty);
			return Click != null;
		}

		/// <summary>
		/// This stub always moves focus and returns true, whereas Android returns false and leaves
		/// focus where it was when the view is not focusable.
		/// </summary>
		public bool RequestFocus()
		{
			if (focused != this)
			{
				var previous = focused;
				focused = this;
				previous?.FocusChange?.Invoke(previous, new FocusChangeEventArgs(false));
				FocusChange?.Invoke(this, new FocusChangeEventArgs(true));
			}
			return true;
		}

		public T FindViewById<T>(int id) where T : View => (T)Find(id);

		internal virtual View Find(int id) => Id == id ? this : null;

		public class FocusChangeEventArgs : EventArgs
		{
			public FocusChangeEventArgs(bool hasFocus) { HasFocus = hasFocus; }
			public bool HasFocus { get; }
		}
	}

	public class ViewGroup : View
	{
		readonly List<View> children = new List<View>();

		public int ChildCount => children.Count;
		public View GetChildAt(int index) => children[index];

		public void AddView(View child)
		{
			child.Parent = this;
			children.Add(child);
		}

		internal override View Find(int id) => base.Find(id) ?? children.Select(c => c.Find(id)).FirstOrDefault(v => v != null);
	}

	public class LayoutInflater
	{
		public static LayoutInflater From(Context context) => new LayoutInflater();

		public View Inflate(int resource, ViewGroup root)
		{
			var view = Device.Inflate(resource);
			if (root == null)
				return view;
			root.AddView(view);
			return root;
		}
	}

	public class Window
	{
		public string Title { get; private set; }
		public void SetTitle(string title) => Title = title;
	}
}
