// Stand-in for the vendor library's ComboBoxTree control (outside code): a text part showing the
// chosen node and a drop-down TreeView over Nodes; choosing a node sets Text.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dorvilix.Commerce.ComboBoxTree
{
	public class ComboBoxTree : UserControl
	{
		private TextBox txtValue;
		private Button btnDrop;
		private TreeView tvwNodes;
		private ToolStripDropDown dropDown;

		public ComboBoxTree()
		{
			InitializeComponent();
		}

		/// <summary>Only nodes without children can be chosen.</summary>
		public bool AbsoluteChildrenSelectableOnly { get; set; }

		/// <summary>Opening the list selects the node that matches the text.</summary>
		public bool AutoSelection { get; set; }

		/// <summary>Separator between the levels of a nested node's text.</summary>
		public string BranchSeparator
		{
			get { return tvwNodes.PathSeparator; }
			set { tvwNodes.PathSeparator = value; }
		}

		public ImageList Imagelist
		{
			get { return tvwNodes.ImageList; }
			set { tvwNodes.ImageList = value; }
		}

		public TreeNodeCollection Nodes
		{
			get { return tvwNodes.Nodes; }
		}

		public override string Text
		{
			get { return txtValue.Text; }
			set { txtValue.Text = value; }
		}

		private void InitializeComponent()
		{
			this.txtValue = new System.Windows.Forms.TextBox();
			this.btnDrop = new System.Windows.Forms.Button();
			this.tvwNodes = new System.Windows.Forms.TreeView();
			this.dropDown = new System.Windows.Forms.ToolStripDropDown();
			this.SuspendLayout();
			// 
			// txtValue
			// 
			this.txtValue.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtValue.Name = "txtValue";
			this.txtValue.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtValue_KeyUp);
			// 
			// btnDrop
			// 
			this.btnDrop.Dock = System.Windows.Forms.DockStyle.Right;
			this.btnDrop.Name = "btnDrop";
			this.btnDrop.Size = new System.Drawing.Size(20, 22);
			this.btnDrop.Text = "▼";
			this.btnDrop.Click += new System.EventHandler(this.btnDrop_Click);
			// 
			// tvwNodes
			// 
			this.tvwNodes.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.tvwNodes.HideSelection = false;
			this.tvwNodes.Name = "tvwNodes";
			this.tvwNodes.PathSeparator = ".";
			this.tvwNodes.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvwNodes_NodeMouseClick);
			this.tvwNodes.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tvwNodes_KeyDown);
			// 
			// dropDown
			// 
			this.dropDown.AutoSize = false;
			this.dropDown.Padding = System.Windows.Forms.Padding.Empty;
			this.dropDown.Items.Add(new System.Windows.Forms.ToolStripControlHost(this.tvwNodes));
			// 
			// ComboBoxTree
			// 
			this.Controls.Add(this.txtValue);
			this.Controls.Add(this.btnDrop);
			this.Name = "ComboBoxTree";
			this.Size = new System.Drawing.Size(150, 22);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void btnDrop_Click(object sender, EventArgs e)
		{
			tvwNodes.Size = new Size(Width, 200);
			dropDown.Size = tvwNodes.Size;
			if (AutoSelection)
			{
				tvwNodes.SelectedNode = FindNode(tvwNodes.Nodes, Text);
			}
			dropDown.Show(this, new Point(0, Height));
			tvwNodes.Focus();
		}

		private TreeNode FindNode(TreeNodeCollection nodes, string text)
		{
			foreach (TreeNode node in nodes)
			{
				if (node.FullPath == text) return node;
				TreeNode child = FindNode(node.Nodes, text);
				if (child != null) return child;
			}
			return null;
		}

		private void Choose(TreeNode node)
		{
			if (node == null || (AbsoluteChildrenSelectableOnly && node.Nodes.Count > 0)) return;
			Text = node.FullPath;
			dropDown.Close();
		}

		private void tvwNodes_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			Choose(e.Node);
		}

		private void tvwNodes_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter) Choose(tvwNodes.SelectedNode);
		}

		private void txtValue_KeyUp(object sender, KeyEventArgs e)
		{
			OnKeyUp(e);
		}
	}
}
