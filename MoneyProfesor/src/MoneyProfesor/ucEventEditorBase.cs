using System;
using System.Drawing;
using System.Windows.Forms;

namespace MoneyProfesor
{
	/// <summary>
	/// Inline editor for an event in the scenario grid. Its edit button asks for the event's
	/// property dialog: it sets PropertyEditRequested and raises EditClicked, and the handler
	/// clears the request when it acts on it.
	/// </summary>
	public class ucEventEditorBase : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Button btnEdit;
		private bool m_bPropertyEditRequested = false;

		public event System.EventHandler EditClicked;

		public ucEventEditorBase()
		{
			this.btnEdit = new System.Windows.Forms.Button();
			this.btnEdit.Dock = System.Windows.Forms.DockStyle.Right;
			this.btnEdit.Name = "btnEdit";
			this.btnEdit.Size = new System.Drawing.Size(24, 20);
			this.btnEdit.Text = "...";
			this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
			this.Controls.Add(this.btnEdit);
			this.Name = "ucEventEditorBase";
			this.Size = new System.Drawing.Size(120, 20);
		}

		public bool PropertyEditRequested
		{
			get { return m_bPropertyEditRequested; }
			set { m_bPropertyEditRequested = value; }
		}

		private void btnEdit_Click(object sender, System.EventArgs e)
		{
			m_bPropertyEditRequested = true;
			if (EditClicked != null)
			{
				EditClicked(this, e);
			}
		}
	}
}
