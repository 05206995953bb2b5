using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace branenor.CityAdvisor.Tests
{
    /// <summary>
    /// Drives the program's forms as a user does: private handlers are called by name, and a
    /// modal dialog is handled by a timer that runs in the dialog's own message loop.
    /// </summary>
    public static class UI
    {
        private static System.Collections.Generic.List<Timer> handlers = new System.Collections.Generic.List<Timer>();
        private static Exception failure;

        /// <summary>
        /// A fresh start on the sample map, stored as the default map: no other settings, no search
        /// options, no shared station picker.
        /// </summary>
        public static void Reset()
        {
            foreach (Timer pending in handlers)
                pending.Dispose();
            handlers.Clear();
            failure = null;
            File.Delete(Program.ApplicationPath + "/settings.xml");
            File.Delete(Program.MapPath + "map.txt");
            RestartSettings();
            Program.currentCity = new City(Program.MapPath + "millbrook.cax");
            Program.ProgramSettings.SaveMap("millbrook.cax", Program.currentCity.MapGuid);
            Program.frmSelectStation = null;
            Program.selectedStation = null;
            Program.DepartureTime = -1;
            Program.AvoidLine = "";
            Program.AvoidLineHash = 0;
            Program.AvoidStation = -1;
            SearchEngine.AvoidedLines.Clear();
            SearchEngine.AvoidedStations.Clear();
        }

        /// <summary>
        /// The sample map with one piece of its text replaced, loaded as a city.
        /// </summary>
        public static City SampleMapWith(string original, string replacement)
        {
            string file = Program.ApplicationPath + "/data/changed.cax";
            File.WriteAllText(file, File.ReadAllText(Program.MapPath + "millbrook.cax").Replace(original, replacement));
            return new City(file);
        }

        /// <summary>
        /// What a program prints to its standard output.
        /// </summary>
        public static string Output(string program, string arguments)
        {
            Process process = Process.Start(new ProcessStartInfo(program, arguments) { UseShellExecute = false, RedirectStandardOutput = true });
            return process.StandardOutput.ReadToEnd();
        }

        /// <summary>
        /// Reads the stored settings anew, as a restart of the program does.
        /// </summary>
        public static void RestartSettings()
        {
            typeof(Settings).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            Program.ProgramSettings = Settings.GetInstance();
        }

        public static object Call(object target, string method, params object[] args)
        {
            MethodInfo info = target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
            object result;
            try
            {
                result = info.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
            Check();
            return result;
        }

        /// <summary>
        /// Throws what failed in a dialog's handler; the dialog was closed then.
        /// </summary>
        public static void Check()
        {
            Exception e = failure;
            failure = null;
            if (e != null)
                throw new Exception("A dialog's handler failed", e);
        }

        /// <summary>
        /// Presses and releases a control, as a tap does.
        /// </summary>
        public static void Tap(object form, string handlerPrefix)
        {
            MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0);
            Call(form, handlerPrefix + "_MouseDown", null, e);
            Call(form, handlerPrefix + "_MouseUp", null, e);
        }

        public static T Get<T>(object target, string field)
        {
            Type type = target.GetType();
            FieldInfo info = null;
            while (info == null)
            {
                info = type.GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                type = type.BaseType;
            }
            return (T)info.GetValue(target);
        }

        /// <summary>
        /// Runs the action on the next dialog of type T to open; the action closes it.
        /// </summary>
        public static void OnDialog<T>(Action<T> action) where T : Form
        {
            OnDialog(typeof(T).Name, form => action((T)form));
        }

        /// <summary>
        /// Answers the next message box with the given result and hands its text to the action.
        /// </summary>
        public static void OnMessageBox(DialogResult answer, Action<string> action)
        {
            OnDialog("MessageBoxForm", form =>
            {
                action(Get<string>(form, "msgbox_text"));
                form.DialogResult = answer;
            });
        }

        private static void OnDialog(string typeName, Action<Form> action)
        {
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                // The newest form first: a page opened from another page of the same type.
                for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
                {
                    Form form = Application.OpenForms[i];
                    if (form.GetType().Name == typeName && form.Visible)
                    {
                        timer.Dispose();
                        try
                        {
                            action(form);
                        }
                        catch (Exception e)
                        {
                            if (failure == null)
                                failure = e;
                            form.Close();
                        }
                        return;
                    }
                }
            };
            handlers.Add(timer);
            timer.Start();
        }

        /// <summary>
        /// Picks a station in the shared station picker, as typing its first letters and tapping
        /// the first entry does.
        /// </summary>
        public static void PickStation(string typed)
        {
            OnDialog<FrmSelectStation>(picker =>
            {
                picker.txtStationName.Text = typed;
                if (Get<ListBox>(picker, "lstStation").Items.Count == 0)
                    throw new Exception("No station is listed for " + typed);
                Get<ListBox>(picker, "lstStation").SelectedIndex = 0;
            });
        }
    }
}
