// Folder and file picker of the open and save dialogs: lists the folders and files of
// CurrentFolder as links and raises SelectedFolderChanged or SelectedFileChanged on a click.
using System;
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace BelsaLor.UserControls
{
    /// <summary>
    /// Links are built in code, not markup, so Refresh must run on every request for them to exist.
    /// </summary>
    public class FileBrowser : UserControl
    {
        public event EventHandler SelectedFileChanged, SelectedFolderChanged;
        public FileInfo SelectedFile { get; private set; }
        /// <summary>
        /// Kept in ViewState so the folders survive postbacks; both are null until a page sets
        /// them.
        /// </summary>
        public string RootFolder { get { return (string)ViewState["RootFolder"]; } set { ViewState["RootFolder"] = value; } }
        public string CurrentFolder { get { return (string)ViewState["CurrentFolder"]; } set { ViewState["CurrentFolder"] = value; } }

        /// <summary>
        /// Refresh runs on Load, before postback events are raised, so a clicked link is recreated
        /// with the same ID and its Click handler can fire.
        /// </summary>
        protected override void OnLoad(EventArgs e) { base.OnLoad(e); Refresh(); }

        public void Refresh()
        {
            Controls.Clear();
            // With no folder set or a folder that does not exist, the control stays empty.
            if (string.IsNullOrEmpty(CurrentFolder) || !Directory.Exists(CurrentFolder)) return;
            foreach (string folder in Directory.GetDirectories(CurrentFolder))
                AddLink("d" + Controls.Count, "[" + Path.GetFileName(folder) + "]", folder, (s, a) =>
                {
                    CurrentFolder = ((LinkButton)s).CommandArgument;
                    SelectedFolderChanged?.Invoke(this, EventArgs.Empty);
                    // Rebuilds the links so the page shows the contents of the folder just
                    // entered.
                    Refresh();
                });
            foreach (string file in Directory.GetFiles(CurrentFolder))
                AddLink("f" + Controls.Count, Path.GetFileName(file), file, (s, a) =>
                {
                    // SelectedFile is not kept in ViewState, so it is set only during the request
                    // in which a file was clicked.
                    SelectedFile = new FileInfo(((LinkButton)s).CommandArgument);
                    SelectedFileChanged?.Invoke(this, EventArgs.Empty);
                });
        }

        void AddLink(string id, string text, string argument, EventHandler click)
        {
            LinkButton link = new LinkButton { ID = id, Text = text, CommandArgument = argument };
            link.Click += click;
            Controls.Add(link);
            Controls.Add(new LiteralControl("<br />"));
        }
    }

    /// <summary>
    /// Adds nothing to FileBrowser.
    /// </summary>
    public class SaveFileBrowser : FileBrowser { }
}
