// Stand-in for LogicNP's commercial FolderView control (LogicNP.FolderViewControl.FolderBrowserDialog),
// which can't be had here. It holds only the members that ExportOptionView sets; ExportOptionView browses
// with the Windows Forms FolderBrowserDialog.
using System;
using System.Windows.Forms;

namespace LogicNP.FolderViewControl
{
    /// <summary>
    /// The folder tree of the dialog
    /// </summary>
    public class FolderView : TreeView
    {
        public bool AllowDragDrop { get; set; }
        public bool AllowNodeRenaming { get; set; }
        public bool ExpandSelectedNode { get; set; }
        public bool ShowInfoTips { get; set; }
        public bool ShowHiddenObjects { get; set; }
        public bool ShowSpecialFolders { get; set; }
    }

    public class FolderBrowserDialog
    {
        private FolderView m_objFolderView = new FolderView();
        private Form m_objDialogForm = new Form();

        public FolderView FolderView
        {
            get { return m_objFolderView; }
        }

        public Form FolderBrowserDialogForm
        {
            get { return m_objDialogForm; }
        }

        public Environment.SpecialFolder RootFolder { get; set; }
        public string RootFolderPath { get; set; }
        public object RootFolderPIDL { get; set; }
        public string SelectedPath { get; set; }
        public bool ShowNewFolderButton { get; set; }
    }
}
