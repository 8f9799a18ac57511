using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using TELTANEX.VALRIBEX.Networking;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TELTANEX.DRADETIA.TSeries.Tests
{
	/// <summary>
	/// The program's main form as a test runs it: started with the stand-in speakers named (or none),
	/// its messages pumped, its modal dialogs answered by Dialog (message boxes: their caption is kept
	/// in Caption, and they are answered with Answer).
	/// </summary>
	public class App : IDisposable
	{
		public readonly TSeriesApp Form;
		public string Caption = "";
		public DialogResult Answer = DialogResult.OK;
		public Action<Form> Dialog;
		private readonly System.Windows.Forms.Timer _Answerer = new System.Windows.Forms.Timer();

		public App(string speakers, Action<TSeriesApp> beforeLoad = null)
		{
			Environment.SetEnvironmentVariable("USB_SPEAKERS", speakers);
			Form = new TSeriesApp();
			if (beforeLoad != null)
				beforeLoad(Form);
			Dialog = delegate(Form box)
			{
				Caption += box.Text + ";";
				box.DialogResult = Answer;
				box.Close();
			};
			_Answerer.Interval = 50;
			_Answerer.Tick += delegate
			{
				foreach (Form f in Application.OpenForms)
					if (f.Modal && f.Visible)
					{
						Dialog(f);
						break;
					}
			};
			_Answerer.Start();
			Form.Show();
			Wait(100);
		}

		/// <summary>
		/// Speakers 1 and 2 (full-range) and 9 (subwoofer): the "Stereo Sub" plan, once their values are in.
		/// </summary>
		public static App Stereo()
		{
			App app = new App("1:6,2:6,9:c");
			Pump(delegate { return app.Form.CurrentFloorplan == 3 && Field<object>(app.Form, "_ProgressBar") == null; });
			Wait(300);
			return app;
		}

		public Network Network
		{
			get { return Field<Network>(Form, "_Network"); }
		}

		public StandInSpeaker Speaker(int address)
		{
			return Array.Find(Network.Speakers, delegate(StandInSpeaker s) { return s.Address == address; });
		}

		public void Dispose()
		{
			_Answerer.Stop();
			Form.Close();
			Form.Dispose();
			Wait(50);
			Environment.SetEnvironmentVariable("USB_SPEAKERS", null);
			// The form saved its preferences in its folder, where the next form would load them
			File.Delete(Path.Combine(Application.StartupPath, "Preferences.xml"));
		}

		/// <summary>
		/// A value of speaker n's local model.
		/// </summary>
		public long Value(int n, uint obj, ushort id)
		{
			return Form.Nodes[n - 1].VirtualDevices[1].Objects[obj].StateVariables[id].Value;
		}

		/// <summary>
		/// A left-button press on the control at (x, y), as its MouseDown handlers get it.
		/// </summary>
		public static void Press(Control control, int x = 1, int y = 1)
		{
			Call(control, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
			Application.DoEvents();
		}

		public static void Pump(Func<bool> until, int ms = 10000)
		{
			DateTime end = DateTime.Now.AddMilliseconds(ms);
			while (!until() && DateTime.Now < end)
			{
				Application.DoEvents();
				Thread.Sleep(5);
			}
			Assert.True(until(), "timed out waiting");
		}

		public static void Wait(int ms)
		{
			DateTime end = DateTime.Now.AddMilliseconds(ms);
			Pump(delegate { return DateTime.Now >= end; }, ms + 1000);
		}

		public static T Field<T>(object o, string name)
		{
			for (Type t = o.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
				if (f != null)
					return (T)f.GetValue(o);
			}
			throw new MissingFieldException(name);
		}

		public static void SetField(object o, string name, object value)
		{
			o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(o, value);
		}

		/// <summary>
		/// Calls a method of the object by name (of the overloads, the one with as many parameters).
		/// </summary>
		public static object Call(object o, string name, params object[] args)
		{
			foreach (MethodInfo m in o.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public))
				if (m.Name == name && m.GetParameters().Length == args.Length)
					return m.Invoke(o, args);
			throw new MissingMethodException(name);
		}
	}
}
