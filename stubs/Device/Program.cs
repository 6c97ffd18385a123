// Stand-in Android device, its start: installs the app (ZENVEFEN.Capataz.Presentacion.Mob.Android unless
// another assembly is named), starts its launcher activity and prints the screen as text; then it takes
// one command a line from standard input and prints the screen after each, until the input ends.
// Commands: click ID, type ID TEXT, item ID N, longitem ID N, dialog BUTTON, back, home, open,
// push KEY=VALUE|KEY=VALUE..., notification.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;

Device.Start(Assembly.Load(args.Length > 0 ? args[0] : "ZENVEFEN.Capataz.Presentacion.Mob.Android"));
Print();
string line;
while ((line = Console.ReadLine()) != null)
{
	if (string.IsNullOrWhiteSpace(line))
		continue;
	Console.WriteLine("> " + line);
	try
	{
		Run(line.Trim());
	}
	catch (Exception ex)
	{
		Console.WriteLine("! {0}: {1}", ex.GetType().Name, ex.Message);
	}
	Print();
}

static void Run(string line)
{
	var words = line.Split(' ', 3);
	var argument = line.Contains(' ') ? line.Substring(line.IndexOf(' ') + 1) : "";
	switch (words[0])
	{
		case "click": Find(words[1]).PerformClick(); break;
		case "type":
			var field = (TextView)Find(words[1]);
			field.RequestFocus();
			field.Text = words.Length > 2 ? words[2] : "";
			break;
		// The view is null and the id equals the position, whereas Android passes the adapter's
		// item id.
		case "item": ((AdapterView)Find(words[1])).PerformItemClick(null, int.Parse(words[2]), int.Parse(words[2])); break;
		case "longitem": ((AdapterView)Find(words[1])).PerformItemLongClick(null, int.Parse(words[2]), int.Parse(words[2])); break;
		case "dialog": ((AlertDialog)Device.Dialogs.Last()).Press(argument); break;
		case "back": Device.Back(); break;
		case "home": Device.Home(); break;
		case "open": Device.Open(); break;
		case "notification": Device.TapNotification(); break;
		case "push":
			var intent = new Intent(Gcm.Client.Constants.INTENT_FROM_GCM_MESSAGE);
			foreach (var pair in argument.Split('|').Select(p => p.Split('=', 2)))
				intent.PutExtra(pair[0], pair.Length > 1 ? pair[1] : "");
			Application.Context.SendBroadcast(intent);
			break;
		default: throw new ArgumentException("unknown command " + words[0]);
	}
}

// The view with that id name, in the open dialogs (the newest first), else on the screen.
static View Find(string idName)
{
	var id = Device.Value("Id", idName);
	var roots = Device.Dialogs.OfType<AlertDialog>().Reverse().Select(d => d.View).Append(Device.Top?.ContentView);
	return roots.Where(r => r != null).Select(r => r.FindViewById<View>(id)).FirstOrDefault(v => v != null)
		?? throw new ArgumentException("no view " + idName + " on the screen");
}

static void Print()
{
	if (Device.Background || Device.Top == null)
		Console.WriteLine("=== (home screen) ===");
	else
	{
		Console.WriteLine("=== {0} ===", Device.Top.Title);
		Lines(Device.Top.ContentView).ToList().ForEach(Console.WriteLine);
		foreach (var dialog in Device.Dialogs.OfType<AlertDialog>())
		{
			Console.WriteLine("--- dialog ---");
			if (dialog.Message != null)
				Console.WriteLine(dialog.Message);
			Lines(dialog.View).ToList().ForEach(Console.WriteLine);
			Console.WriteLine(string.Join(" ", dialog.Buttons.Select(b => "[" + b.Text + "]")));
		}
	}
	if (Device.StatusBar.Count > 0)
	{
		Console.WriteLine("--- status bar ---");
		foreach (var n in Device.StatusBar.Select(n => n.Value))
			Console.WriteLine("{0} | {1} | {2} ({3})", n.ContentTitle, n.ContentText, n.SubText, n.Number);
	}
	Console.WriteLine();
}

static IEnumerable<string> Lines(View view)
{
	var name = view == null ? null : Device.Name("Id", view.Id);
	var label = name == null ? "" : name + ": ";
	switch (view)
	{
		case ListView list:
			yield return label;
			for (var i = 0; list.Adapter != null && i < list.Adapter.Count; i++)
				yield return "  [" + i + "] " + string.Join(" | ", Lines(list.Adapter.GetView(i, null, list)));
			break;
		case RadioButton radio:
			yield return label + (radio.Checked ? "(x) " : "( ) ") + radio.Text;
			break;
		case Button button:
			yield return label + "[" + button.Text + "]";
			break;
		case EditText edit:
			yield return label + "\"" + edit.Text + "\"";
			break;
		case TextView text:
			yield return label + text.Text + (text.Style == TypefaceStyle.Normal ? "" : " {" + text.Style + "}");
			break;
		case ImageView image:
			yield return label + "<" + Device.Name("Drawable", image.ImageResource) + ">";
			break;
		case ViewGroup group:
			for (var i = 0; i < group.ChildCount; i++)
				foreach (var childLine in Lines(group.GetChildAt(i)))
					yield return childLine;
			break;
	}
}
