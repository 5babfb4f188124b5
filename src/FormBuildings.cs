/*
 * Shows every building level as a row of a planner grid, with filter and zone check boxes, a Plan
 * button, and summary and description panes. The constructor builds the controls, hands them to
 * the template's protected fields and initializes the template with the building cost database.
 * Loading wraps each level in a BuildingEntry and binds the list. The isDisplayEntry and
 * updateCalculations overrides supply the building-specific row filter and cost refresh.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace GaltaLia
{
    // Buildings planner window
    public class FormBuildings : FormTemplate
    {
        // Row of the main view, one per building level
        public class BuildingEntry : MainViewDataTemplate
        {
            /// <summary>
            /// Typed reference to the same level passed to the base constructor, kept so the
            /// properties below can read building-specific members.
            /// </summary>
            private BuildingDatabase.BuildingLevel m_Level;

            public BuildingEntry(BuildingDatabase.BuildingLevel level) : base(level)
            {
                m_Level = level;
            }

            public string Name { get { return m_Level.getName(); } }
            public int Level { get { return m_Level.Level; } }
            public int OpsLevel { get { return m_Level.RequiredOpsLevel; } }
        }

        private System.ComponentModel.IContainer components = null;
        private CheckBox checkBox_ShowHidden;
        private CheckBox checkBox_ReadyOnly;
        private CheckBox checkBox_ConstructionSpeedZone;
        private CheckBox checkBox_ConstructionEfficiencyZone;
        private Button button_Plan;
        private DataGridView dataGridView_MainView;
        private ComboBox comboBox_SummaryCostSelection;
        private Label label_SummaryEntryCount;
        private Label label_SummaryDuration;
        private Label label_SummaryPower;
        private DataGridView dataGridView_SummaryResources;
        private DataGridView dataGridView_SummaryMaterials;
        private DataGridView dataGridView_SummarySpecialty;
        private TextBox textBox_Description;
        private DataGridView dataGridView_DescriptionCost;

        public FormBuildings()
        {
            InitializeComponent();

            // InitializeComponent must run first: before it these controls are null, and the
            // template fields would be set to null.
            m_SummaryCostSelection = comboBox_SummaryCostSelection;
            m_DGV_SummaryResources = dataGridView_SummaryResources;
            m_DGV_SummaryMaterials = dataGridView_SummaryMaterials;
            m_DGV_SummarySpecialty = dataGridView_SummarySpecialty;
            m_LabelSummaryDuration = label_SummaryDuration;
            m_LabelSummaryPower = label_SummaryPower;
            m_LabelSummaryEntryCount = label_SummaryEntryCount;
            m_DGV_MainView = dataGridView_MainView;
            m_DGV_DescriptionCost = dataGridView_DescriptionCost;
            m_TextBox_Description = textBox_Description;
            m_CheckBox_ShowHidden = checkBox_ShowHidden;
            m_CheckBox_ReadyOnly = checkBox_ReadyOnly;

            // Runs after every template field is assigned, so those fields already hold this
            // form's controls when initialize is called.
            initialize(BuildingDatabase.m_BuildingDatabase.getCostDatabase());
        }

        private void FormBuildings_Load(object sender, EventArgs e)
        {
            formLoad();

            // One entry per level returned by getLevels, in that order; an empty result binds an
            // empty list.
            List<BuildingEntry> viewData = new List<BuildingEntry>();
            foreach (BuildingDatabase.BuildingLevel level in BuildingDatabase.m_BuildingDatabase.getLevels())
            {
                viewData.Add(new BuildingEntry(level));
            }

            bindMainView(viewData);
        }

        protected override bool isDisplayEntry(DatabaseEntry baseEntry)
        {
            // Hidden entries pass only while Show hidden is checked; for example, Hidden true and
            // unchecked gives false, while Hidden false passes either way.
            return !baseEntry.Hidden || checkBox_ShowHidden.Checked;
        }

        // Completed research and the zones change the costs
        protected override void updateCalculations()
        {
            // Zone flags are passed in speed, efficiency order, and the refresh comes before the
            // base call so the base works from values for the current zone state.
            BuildingDatabase.refreshActuals(checkBox_ConstructionSpeedZone.Checked, checkBox_ConstructionEfficiencyZone.Checked);

            base.updateCalculations();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // disposing is false when reached from a finalizer, and then the components container
            // is not touched.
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
            this.checkBox_ShowHidden = new System.Windows.Forms.CheckBox();
            this.checkBox_ReadyOnly = new System.Windows.Forms.CheckBox();
            this.checkBox_ConstructionSpeedZone = new System.Windows.Forms.CheckBox();
            this.checkBox_ConstructionEfficiencyZone = new System.Windows.Forms.CheckBox();
            this.button_Plan = new System.Windows.Forms.Button();
            this.dataGridView_MainView = new System.Windows.Forms.DataGridView();
            this.comboBox_SummaryCostSelection = new System.Windows.Forms.ComboBox();
            this.label_SummaryEntryCount = new System.Windows.Forms.Label();
            this.label_SummaryDuration = new System.Windows.Forms.Label();
            this.label_SummaryPower = new System.Windows.Forms.Label();
            this.dataGridView_SummaryResources = new System.Windows.Forms.DataGridView();
            this.dataGridView_SummaryMaterials = new System.Windows.Forms.DataGridView();
            this.dataGridView_SummarySpecialty = new System.Windows.Forms.DataGridView();
            this.textBox_Description = new System.Windows.Forms.TextBox();
            this.dataGridView_DescriptionCost = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_MainView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_SummaryResources)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_SummaryMaterials)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_SummarySpecialty)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_DescriptionCost)).BeginInit();
            this.SuspendLayout();
            // 
            // checkBox_ShowHidden
            // 
            this.checkBox_ShowHidden.Location = new System.Drawing.Point(12, 12);
            this.checkBox_ShowHidden.Name = "checkBox_ShowHidden";
            this.checkBox_ShowHidden.Size = new System.Drawing.Size(100, 24);
            this.checkBox_ShowHidden.TabIndex = 1;
            this.checkBox_ShowHidden.Text = "Show hidden";
            // 
            // checkBox_ReadyOnly
            // 
            this.checkBox_ReadyOnly.Location = new System.Drawing.Point(122, 12);
            this.checkBox_ReadyOnly.Name = "checkBox_ReadyOnly";
            this.checkBox_ReadyOnly.Size = new System.Drawing.Size(100, 24);
            this.checkBox_ReadyOnly.TabIndex = 2;
            this.checkBox_ReadyOnly.Text = "Ready only";
            // 
            // checkBox_ConstructionSpeedZone
            // 
            this.checkBox_ConstructionSpeedZone.Location = new System.Drawing.Point(232, 12);
            this.checkBox_ConstructionSpeedZone.Name = "checkBox_ConstructionSpeedZone";
            this.checkBox_ConstructionSpeedZone.Size = new System.Drawing.Size(160, 24);
            this.checkBox_ConstructionSpeedZone.TabIndex = 3;
            this.checkBox_ConstructionSpeedZone.Text = "Construction speed zone";
            this.checkBox_ConstructionSpeedZone.CheckedChanged += new System.EventHandler(this.checkBox_Refresh_CheckedChanged);
            // 
            // checkBox_ConstructionEfficiencyZone
            // 
            this.checkBox_ConstructionEfficiencyZone.Location = new System.Drawing.Point(402, 12);
            this.checkBox_ConstructionEfficiencyZone.Name = "checkBox_ConstructionEfficiencyZone";
            this.checkBox_ConstructionEfficiencyZone.Size = new System.Drawing.Size(180, 24);
            this.checkBox_ConstructionEfficiencyZone.TabIndex = 4;
            this.checkBox_ConstructionEfficiencyZone.Text = "Construction efficiency zone";
            this.checkBox_ConstructionEfficiencyZone.CheckedChanged += new System.EventHandler(this.checkBox_Refresh_CheckedChanged);
            // 
            // button_Plan
            // 
            this.button_Plan.Location = new System.Drawing.Point(602, 10);
            this.button_Plan.Name = "button_Plan";
            this.button_Plan.Size = new System.Drawing.Size(90, 26);
            this.button_Plan.TabIndex = 5;
            this.button_Plan.Text = "Plan";
            this.button_Plan.UseVisualStyleBackColor = true;
            this.button_Plan.Click += new System.EventHandler(this.button_Plan_Click);
            // 
            // dataGridView_MainView
            // 
            this.dataGridView_MainView.AllowUserToAddRows = false;
            this.dataGridView_MainView.AllowUserToDeleteRows = false;
            this.dataGridView_MainView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView_MainView.Location = new System.Drawing.Point(12, 45);
            this.dataGridView_MainView.MultiSelect = false;
            this.dataGridView_MainView.Name = "dataGridView_MainView";
            this.dataGridView_MainView.Size = new System.Drawing.Size(700, 480);
            this.dataGridView_MainView.TabIndex = 7;
            // 
            // comboBox_SummaryCostSelection
            // 
            this.comboBox_SummaryCostSelection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_SummaryCostSelection.Location = new System.Drawing.Point(720, 45);
            this.comboBox_SummaryCostSelection.Name = "comboBox_SummaryCostSelection";
            this.comboBox_SummaryCostSelection.Size = new System.Drawing.Size(150, 21);
            this.comboBox_SummaryCostSelection.TabIndex = 8;
            // 
            // label_SummaryEntryCount
            // 
            this.label_SummaryEntryCount.Location = new System.Drawing.Point(890, 48);
            this.label_SummaryEntryCount.Name = "label_SummaryEntryCount";
            this.label_SummaryEntryCount.Size = new System.Drawing.Size(200, 20);
            this.label_SummaryEntryCount.TabIndex = 9;
            // 
            // label_SummaryDuration
            // 
            this.label_SummaryDuration.Location = new System.Drawing.Point(720, 75);
            this.label_SummaryDuration.Name = "label_SummaryDuration";
            this.label_SummaryDuration.Size = new System.Drawing.Size(200, 20);
            this.label_SummaryDuration.TabIndex = 10;
            // 
            // label_SummaryPower
            // 
            this.label_SummaryPower.Location = new System.Drawing.Point(930, 75);
            this.label_SummaryPower.Name = "label_SummaryPower";
            this.label_SummaryPower.Size = new System.Drawing.Size(160, 20);
            this.label_SummaryPower.TabIndex = 11;
            // 
            // dataGridView_SummaryResources
            // 
            this.dataGridView_SummaryResources.AllowUserToAddRows = false;
            this.dataGridView_SummaryResources.AllowUserToDeleteRows = false;
            this.dataGridView_SummaryResources.Location = new System.Drawing.Point(720, 100);
            this.dataGridView_SummaryResources.Name = "dataGridView_SummaryResources";
            this.dataGridView_SummaryResources.ReadOnly = true;
            this.dataGridView_SummaryResources.Size = new System.Drawing.Size(360, 120);
            this.dataGridView_SummaryResources.TabIndex = 12;
            // 
            // dataGridView_SummaryMaterials
            // 
            this.dataGridView_SummaryMaterials.AllowUserToAddRows = false;
            this.dataGridView_SummaryMaterials.AllowUserToDeleteRows = false;
            this.dataGridView_SummaryMaterials.Location = new System.Drawing.Point(720, 230);
            this.dataGridView_SummaryMaterials.Name = "dataGridView_SummaryMaterials";
            this.dataGridView_SummaryMaterials.ReadOnly = true;
            this.dataGridView_SummaryMaterials.Size = new System.Drawing.Size(360, 170);
            this.dataGridView_SummaryMaterials.TabIndex = 13;
            // 
            // dataGridView_SummarySpecialty
            // 
            this.dataGridView_SummarySpecialty.AllowUserToAddRows = false;
            this.dataGridView_SummarySpecialty.AllowUserToDeleteRows = false;
            this.dataGridView_SummarySpecialty.Location = new System.Drawing.Point(720, 410);
            this.dataGridView_SummarySpecialty.Name = "dataGridView_SummarySpecialty";
            this.dataGridView_SummarySpecialty.ReadOnly = true;
            this.dataGridView_SummarySpecialty.Size = new System.Drawing.Size(360, 115);
            this.dataGridView_SummarySpecialty.TabIndex = 14;
            // 
            // textBox_Description
            // 
            this.textBox_Description.Location = new System.Drawing.Point(12, 535);
            this.textBox_Description.Multiline = true;
            this.textBox_Description.Name = "textBox_Description";
            this.textBox_Description.ReadOnly = true;
            this.textBox_Description.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox_Description.Size = new System.Drawing.Size(700, 160);
            this.textBox_Description.TabIndex = 15;
            // 
            // dataGridView_DescriptionCost
            // 
            this.dataGridView_DescriptionCost.AllowUserToAddRows = false;
            this.dataGridView_DescriptionCost.AllowUserToDeleteRows = false;
            this.dataGridView_DescriptionCost.Location = new System.Drawing.Point(720, 535);
            this.dataGridView_DescriptionCost.Name = "dataGridView_DescriptionCost";
            this.dataGridView_DescriptionCost.ReadOnly = true;
            this.dataGridView_DescriptionCost.Size = new System.Drawing.Size(360, 160);
            this.dataGridView_DescriptionCost.TabIndex = 16;
            // 
            // FormBuildings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1092, 708);
            this.Controls.Add(this.dataGridView_DescriptionCost);
            this.Controls.Add(this.textBox_Description);
            this.Controls.Add(this.dataGridView_SummarySpecialty);
            this.Controls.Add(this.dataGridView_SummaryMaterials);
            this.Controls.Add(this.dataGridView_SummaryResources);
            this.Controls.Add(this.label_SummaryPower);
            this.Controls.Add(this.label_SummaryDuration);
            this.Controls.Add(this.label_SummaryEntryCount);
            this.Controls.Add(this.comboBox_SummaryCostSelection);
            this.Controls.Add(this.dataGridView_MainView);
            this.Controls.Add(this.button_Plan);
            this.Controls.Add(this.checkBox_ConstructionEfficiencyZone);
            this.Controls.Add(this.checkBox_ConstructionSpeedZone);
            this.Controls.Add(this.checkBox_ReadyOnly);
            this.Controls.Add(this.checkBox_ShowHidden);
            this.Name = "FormBuildings";
            this.Text = "Buildings";
            this.Load += new System.EventHandler(this.FormBuildings_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_MainView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_SummaryResources)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_SummaryMaterials)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_SummarySpecialty)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_DescriptionCost)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
