/*
 * Scans a chosen folder on a background STA thread and builds a tree that keeps only folders
 * accepted by FolderDeal subscribers, plus the folders above them. Each FolderDeal result decides
 * a folder: 0 accepts it as a leaf, which is counted and recorded; -1 or a thrown exception drops
 * it; any other value descends into its subfolders. Subtrees are built off the UI thread, and only
 * the finished top node is attached through Invoke. Folders, FolderNameByNode and ReplaceRootPath
 * read the paths recorded by the last scan.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Threading;

namespace Tellazo.Control
{
	/// <summary>
	/// 目录遍历加载控件1.0
	/// </summary>
	[Description("目录遍历加载控件1.0")]
	public class FolderTreeControl : UserControl
	{
		public delegate	void AddNodeInvokeHandler(TreeNodeCollection nodes,TreeNode node);

		/// <summary>
		/// The second argument is the new node for this folder, so a subscriber can set its
		/// properties (such as ImageIndex) before it is added.
		/// </summary>
		public delegate int FolderDealHandler(DirectoryInfo dinfo,TreeNode parent);
		FolderDealHandler _handler = null;
		public event FolderDealHandler FolderDeal
		{
			add { _handler += value; }
			remove { _handler -= value; }
		}

		public delegate int FolderEventHandler(object sender);
		FolderEventHandler _beginHandler = null,_endHandler = null;
		public event FolderEventHandler BeginScan
		{
			add { _beginHandler += value; }
			remove { _beginHandler -= value; }
		}

		public event FolderEventHandler EndScan
		{
			add { _endHandler += value; }
			remove { _endHandler -= value; }
		}
		Thread _thread;

		/// <summary>
		/// Depth of the folder visited most recently; the scanned root is depth 0.
		/// </summary>
		int _folderDepth = 0;
		public int FolderDepth
		{
			get { return _folderDepth; }
		}

		TreeViewEventHandler _selectHandler = null;
		public event TreeViewEventHandler TreeSelect
		{
			add { _selectHandler += value; }
			remove { _selectHandler -= value; }
		}

		/// <summary>
		/// Maps each accepted TreeNode to its folder's full path.
		/// </summary>
		System.Collections.Hashtable hashTable = new System.Collections.Hashtable();

		public FolderTreeControl()
		{
			InitializeComponent();
		}

		int folder_count = 0;
		public int FolderCount()
		{
			return folder_count;
		}
		public string RootPath()
		{
			return tbFolder.Text;
		}
		/// <summary>
		/// Swaps the root prefix only at a path boundary: with root "C:\data", "C:\data\a" becomes
		/// newRoot + "\a", while "C:\database" is returned unchanged because the character after
		/// the prefix is 'b'.
		/// </summary>
		public string ReplaceRootPath(string newRoot,string path)
		{
			string fn = path, root = RootPath();
			if (path.StartsWith(root) && (path.Length == root.Length || path[root.Length] == Path.DirectorySeparatorChar || root.EndsWith(Path.DirectorySeparatorChar.ToString())))
			{
				fn = newRoot + path.Substring(root.Length, path.Length - root.Length);
			}
			return fn;
		}

		private void btnSelect_Click(object sender, EventArgs e)
		{
			// A scan still running is left to finish; the click starts no second one.
			if (_thread != null && _thread.IsAlive) return;
			if (this.folderBrowser.ShowDialog() == DialogResult.OK)
			{
				tbFolder.Text = this.folderBrowser.SelectedPath;
			}
			// Cancelling the dialog still rescans the text already in the box, as long as it is
			// not empty.
			if (tbFolder.Text == "") return;
			tvFolder.Nodes.Clear();
			_thread = new Thread(new ThreadStart(loadFolder));
			_thread.SetApartmentState(ApartmentState.STA);
			_thread.Start();
		}
		void loadFolder()
		{
			// BeginScan and EndScan are raised on the worker thread. Each scan starts from an empty
			// result, and the path is read on the UI thread.
			hashTable.Clear();
			folder_count = 0;
			if (_beginHandler != null) _beginHandler(this);
			loadFolder(new DirectoryInfo((string)this.Invoke(new Func<string>(() => tbFolder.Text))), tvFolder.Nodes);
			if (_endHandler != null) _endHandler(this);
		}

		/// <summary>
		/// Returns 2 when the root was kept and attached, and 0 when the folder is missing or
		/// nothing under it was kept.
		/// </summary>
		int loadFolder(DirectoryInfo dinfo, TreeNodeCollection nodes)
		{
			bool child = false;
			if (!dinfo.Exists) return 0;
			TreeNode root = new TreeNode(dinfo.Name);
			int sub = loadFolder(dinfo, root,0);
			if (sub > 0)
			{
				if (sub == 1) hashTable.Add(root, dinfo.FullName);
				ThreadAddNode(nodes, root);				
				child = true;
			}
			if (child) return 2;
			else return 0;
		}

		/// <summary>
		/// Returns 1 when FolderDeal accepts the folder, 2 when some descendant was kept, and 0
		/// when it is discarded.
		/// </summary>
		int loadFolder(DirectoryInfo dinfo, TreeNode parent,int depth)
		{
			_folderDepth=depth;
			if (_handler != null)
			{
				int flag = -1;
				try
				{
					flag = _handler(dinfo, parent);
				}
				catch (Exception)
				{

				}
				// Any result other than 0 or -1 falls through to the subfolder scan.
				if (flag == 0)
				{
					folder_count++;
					return 1;
				}
				else if (flag == -1)
				{
					return 0;
				}
			}
			bool child = false;
			int iconIndex = 8;
			DirectoryInfo[] dirs;
			// A folder that cannot be read is kept as one without subfolders.
			try { dirs = dinfo.GetDirectories(); } catch (UnauthorizedAccessException) { dirs = new DirectoryInfo[0]; }
			foreach (DirectoryInfo di in dirs)
			{
				TreeNode node = new TreeNode(di.Name);
				// Children inherit their parent's Tag.
				node.Tag = parent.Tag;
				int sub = loadFolder(di, node,depth+1);
				if (sub > 0)
				{
					// Only folders accepted directly (result 1) are recorded; folders kept only as
					// ancestors are not.
					if (sub == 1) hashTable.Add(node, di.FullName);
					if (node.ImageIndex < iconIndex)
					{
						iconIndex = node.ImageIndex;
					}
					parent.Nodes.Add(node);
					child = true;
				}
			}
			// The parent takes the smallest ImageIndex among its kept children, or 8 if none is
			// smaller.
			parent.ImageIndex = iconIndex;
			if (child) return 2;
			else return 0;
		}

		/// <summary>
		/// Returns a new sorted list, so callers may change it freely.
		/// </summary>
		public System.Collections.Generic.List<string> Folders()
		{
			System.Collections.Generic.List<string> folders = new System.Collections.Generic.List<string>();
			foreach (string f in hashTable.Values)
			{
				folders.Add(f);
			}
			folders.Sort();
			return folders;
		}

		public string FolderNameByNode(TreeNode node)
		{
			// Returns null for nodes that were not accepted directly.
			return (string)hashTable[node];
		}
		AddNodeInvokeHandler _invoke = null;
		public void ThreadAddNode(TreeNodeCollection nodes, TreeNode node)
		{
			if (_invoke == null)
			{
				_invoke = new AddNodeInvokeHandler((ns, n) => ns.Add(n));
			}
			// Invoke blocks the worker until the UI thread has added the node.
			this.Invoke(_invoke,nodes,node);
		}

		private void tvFolder_AfterSelect(object sender, TreeViewEventArgs e)
		{
			if (_selectHandler != null)
			{
				_selectHandler(sender, e);
			}
		}

		private void FolderTreeControl_Load(object sender, EventArgs e)
		{

		}

		private void item_Click(object sender, EventArgs e)
		{
			// Same scan start as the button, but uses the menu item's text as the path.
			if (_thread != null && _thread.IsAlive) return;
			ToolStripItem item = (ToolStripItem)sender;
			tbFolder.Text = item.Text;
			if (tbFolder.Text == "") return ;
			tvFolder.Nodes.Clear();
			_thread = new Thread(new ThreadStart(loadFolder));
			_thread.SetApartmentState(ApartmentState.STA);
			_thread.Start();
		}
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Adds a shortcut path to the button's context menu.
		/// </summary>
		public void AddCommonPath(string pathName)
		{
			ToolStripItem item = this.contextMenuStripPath.Items.Add(pathName);
			item.Click+=new EventHandler(item_Click);
		}        

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.tvFolder = new TreeView();
			this.tbFolder = new TextBox();
			this.btnSelect = new Button();
			this.folderBrowser = new FolderBrowserDialog();
			this.contextMenuStripPath = new ContextMenuStrip(this.components);
			this.SuspendLayout();
			// 
			// tvFolder
			// 
			this.tvFolder.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.tvFolder.Location = new Point(3, 30);
			this.tvFolder.Name = "tvFolder";
			this.tvFolder.ShowNodeToolTips = true;
			this.tvFolder.Size = new Size(252, 296);
			this.tvFolder.TabIndex = 0;
			this.tvFolder.AfterSelect += new TreeViewEventHandler(this.tvFolder_AfterSelect);
			// 
			// tbFolder
			// 
			this.tbFolder.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
			this.tbFolder.Location = new Point(3, 3);
			this.tbFolder.Name = "tbFolder";
			this.tbFolder.Size = new Size(182, 21);
			this.tbFolder.TabIndex = 1;
			// 
			// btnSelect
			// 
			this.btnSelect.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
			this.btnSelect.ContextMenuStrip = this.contextMenuStripPath;
			this.btnSelect.Location = new Point(188, 2);
			this.btnSelect.Name = "btnSelect";
			this.btnSelect.Size = new Size(67, 23);
			this.btnSelect.TabIndex = 2;
			this.btnSelect.Text = "选择目录";
			this.btnSelect.UseVisualStyleBackColor = true;
			this.btnSelect.Click += new EventHandler(this.btnSelect_Click);
			// 
			// folderBrowser
			// 
			this.folderBrowser.SelectedPath = "D:\\Data\\BNData\\HXD10161";
			// 
			// contextMenuStripPath
			// 
			this.contextMenuStripPath.Name = "contextMenuStripPath";
			this.contextMenuStripPath.Size = new Size(153, 26);
			// 
			// FolderTreeControl
			// 
			this.AutoScaleDimensions = new SizeF(6F, 12F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.btnSelect);
			this.Controls.Add(this.tbFolder);
			this.Controls.Add(this.tvFolder);
			this.Name = "FolderTreeControl";
			this.Size = new Size(258, 333);
			this.Load += new EventHandler(this.FolderTreeControl_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		public TreeView tvFolder;
		private TextBox tbFolder;
		private Button btnSelect;
		private FolderBrowserDialog folderBrowser;
		private ContextMenuStrip contextMenuStripPath;
    }
}
