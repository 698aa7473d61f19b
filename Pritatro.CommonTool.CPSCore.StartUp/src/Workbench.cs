/*
 * The auto-start command and the main window it runs. The window lists every field of the open
 * codeplug with its value, looked up in the chosen language; a value typed into the box goes back
 * into the field, is packed into the codeplug's bytes and unpacked again. The codeplug definitions
 * are the ConfigFile items of the plug-in tree. The file given on the command line opens once the
 * window is shown, and a second launch's path arrives as WM_COPYDATA with dwData 100.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Pritatro.CommonTool.ConfigManager;
using Pritatro.CommonTool.DL;
using Pritatro.CommonTool.ResourceManager;

namespace Pritatro.CommonTool.CPSCore.StartUp
{
    public class OpenWorkbenchCommand : ICommand
    {
        public void Run()
        {
            Application.Run(new MainWindow());
        }
    }

    public class MainWindow : Form
    {
        private const int WM_COPYDATA = 0x4A;
        private readonly ListView fieldList = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HideSelection = false };
        private readonly TextBox valueBox = new TextBox { Dock = DockStyle.Fill };
        private readonly Menu.MenuItemCollection languages;
        private Document document;

        [StructLayout(LayoutKind.Sequential)]
        private struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            public int cbData;
            public IntPtr lpData;
        }

        public MainWindow()
        {
            Text = "CPS";
            Width = 800;
            Height = 600;
            fieldList.Columns.Add("Field", 380);
            fieldList.Columns.Add("Value", 360);
            fieldList.SelectedIndexChanged += (s, e) => valueBox.Text = SelectedField == null ? "" : SelectedField.Text;
            Button apply = new Button { Text = "Apply", Dock = DockStyle.Right };
            apply.Click += (s, e) => ApplyValue();
            Panel editPanel = new Panel { Dock = DockStyle.Bottom, Height = 24 };
            editPanel.Controls.Add(valueBox);
            editPanel.Controls.Add(apply);
            Controls.Add(fieldList);
            Controls.Add(editPanel);
            MenuItem file = new MenuItem("File", new[]
            {
                new MenuItem("Open...", (s, e) => Choose(new OpenFileDialog(), OpenCodeplug)),
                new MenuItem("Save As...", (s, e) => Choose(new SaveFileDialog(), path => document.Save(path))),
                new MenuItem("Exit", (s, e) => Close())
            });
            MenuItem language = new MenuItem("Language");
            languages = language.MenuItems;
            string resources = AppDomain.CurrentDomain.BaseDirectory + @"..\resources";
            FileSystem fileSystem = new FileSystem();
            foreach (string name in (fileSystem.SearchDirectory(resources, "*.resources") ?? new System.Collections.Specialized.StringCollection()).Cast<string>()
                .Select(f => Path.GetFileNameWithoutExtension(f).Split('.')).Where(n => n.Length > 1).Select(n => n[1]).Distinct())
            {
                languages.Add(new MenuItem(name, (s, e) => SetLanguage(((MenuItem)s).Text)));
            }
            Menu = new MainMenu(new[] { file, language });
            Shown += (s, e) =>
            {
                // Shown is raised before the message loop runs, so its errors are handed to the
                // thread exception handler here, as the loop does for later events.
                try
                {
                    if (!string.IsNullOrEmpty(WorkbenchSingleton.StartupOpenFilePath))
                    {
                        OpenCodeplug(WorkbenchSingleton.StartupOpenFilePath);
                    }
                }
                catch (Exception ex)
                {
                    Application.OnThreadException(ex);
                }
            };
        }

        public Document Document
        {
            get { return document; }
        }

        private Field SelectedField
        {
            get { return fieldList.SelectedItems.Count == 0 ? null : (Field)fieldList.SelectedItems[0].Tag; }
        }

        private static void Choose(FileDialog dialog, Action<string> action)
        {
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                action(dialog.FileName);
            }
        }

        /// <summary>
        /// Opens a codeplug with the definitions that the plug-in tree's ConfigFile items name.
        /// </summary>
        public void OpenCodeplug(string path)
        {
            ArrayList definitions = PlugInTreeSingleton.PlugInTree.GetTreeNode(PlugInPath.ConfigFiles).BuildChildItems(this);
            document = Document.Open(path, definitions.Cast<string>());
            Text = "CPS - " + path;
            ShowFields();
        }

        public void SetLanguage(string language)
        {
            foreach (MenuItem item in languages)
            {
                item.Checked = item.Text == language;
            }
            if (document != null)
            {
                document.Language = language;
                document.UnPack();
                ShowFields();
            }
        }

        public void SetValue(string fullName, string value)
        {
            document.Fields.First(f => f.FullName == fullName).SetFieldValue(value);
            document.Pack();
            document.UnPack();
            ShowFields();
        }

        private void ApplyValue()
        {
            if (SelectedField != null)
            {
                SetValue(SelectedField.FullName, valueBox.Text);
            }
        }

        /// <summary>
        /// The shown value of a field, each text looked up in the codeplug's language; a text that
        /// is no resource key comes back as itself.
        /// </summary>
        public string ShownValue(Field field)
        {
            IResourceService resource = ResourceServiceSingleton.LanguageResource();
            ListField list = field as ListField;
            return list == null ? resource.GetString(field.Text, document.Language)
                : list.AbsIndex + " " + resource.GetString(list.StrValue, document.Language);
        }

        private void ShowFields()
        {
            fieldList.BeginUpdate();
            fieldList.Items.Clear();
            foreach (Field field in document.Fields)
            {
                fieldList.Items.Add(new ListViewItem(new[] { field.FullName, ShownValue(field) }) { Tag = field });
            }
            fieldList.EndUpdate();
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_COPYDATA)
            {
                COPYDATASTRUCT data = (COPYDATASTRUCT)Marshal.PtrToStructure(m.LParam, typeof(COPYDATASTRUCT));
                if (data.dwData == (IntPtr)100)
                {
                    OpenCodeplug(Marshal.PtrToStringAnsi(data.lpData));
                }
            }
            base.WndProc(ref m);
        }
    }
}
