/*
 * Opens the research, buildings and ships planners from three buttons, each as a modal dialog
 * owned by this window.
 */
using System;
using System.Windows.Forms;

namespace GaltaLia
{
    // Main window: opens the planner windows
    public class FormMain : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;
        private Button button_Research;
        private Button button_Buildings;
        private Button button_Ships;

        public FormMain()
        {
            InitializeComponent();
        }

        private void button_Research_Click(object sender, EventArgs e)
        {
            // Each click makes a new window, so nothing set in one opening carries to the next.
            // ShowDialog blocks until the window closes, and using disposes it afterwards because
            // a form shown modally is not disposed on close.
            using (FormResearch form = new FormResearch())
            {
                form.ShowDialog(this);
            }
        }

        private void button_Buildings_Click(object sender, EventArgs e)
        {
            using (FormBuildings form = new FormBuildings())
            {
                form.ShowDialog(this);
            }
        }

        private void button_Ships_Click(object sender, EventArgs e)
        {
            using (FormShips form = new FormShips())
            {
                form.ShowDialog(this);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit dispose, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.button_Research = new System.Windows.Forms.Button();
            this.button_Buildings = new System.Windows.Forms.Button();
            this.button_Ships = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // button_Research
            // 
            this.button_Research.Location = new System.Drawing.Point(30, 25);
            this.button_Research.Name = "button_Research";
            this.button_Research.Size = new System.Drawing.Size(160, 35);
            this.button_Research.TabIndex = 0;
            this.button_Research.Text = "Research";
            this.button_Research.UseVisualStyleBackColor = true;
            this.button_Research.Click += new System.EventHandler(this.button_Research_Click);
            // 
            // button_Buildings
            // 
            this.button_Buildings.Location = new System.Drawing.Point(30, 75);
            this.button_Buildings.Name = "button_Buildings";
            this.button_Buildings.Size = new System.Drawing.Size(160, 35);
            this.button_Buildings.TabIndex = 1;
            this.button_Buildings.Text = "Buildings";
            this.button_Buildings.UseVisualStyleBackColor = true;
            this.button_Buildings.Click += new System.EventHandler(this.button_Buildings_Click);
            // 
            // button_Ships
            // 
            this.button_Ships.Location = new System.Drawing.Point(30, 125);
            this.button_Ships.Name = "button_Ships";
            this.button_Ships.Size = new System.Drawing.Size(160, 35);
            this.button_Ships.TabIndex = 2;
            this.button_Ships.Text = "Ships";
            this.button_Ships.UseVisualStyleBackColor = true;
            this.button_Ships.Click += new System.EventHandler(this.button_Ships_Click);
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(220, 190);
            this.Controls.Add(this.button_Ships);
            this.Controls.Add(this.button_Buildings);
            this.Controls.Add(this.button_Research);
            this.Name = "FormMain";
            this.Text = "GaltaLia";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
