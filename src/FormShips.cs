/*
 * Lists every ship tier component in a grid built on FormTemplate, which receives this window's
 * controls and the ship cost database. The constructor passes the controls to the template and
 * initializes it. Loading wraps each component in a ComponentEntry and binds the list. Overrides
 * of template methods add the ship rules: which rows show, which lower tiers are completed along
 * with a row, and how costs are recomputed. The filter dialog sets ship flags before the view is
 * refreshed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace GaltaLia
{
    // Ships planner window
    public class FormShips : FormTemplate
    {
        // Row of the main view, one per tier component
        public class ComponentEntry : MainViewDataTemplate
        {
            private ShipDatabase.TierComponent m_Component;

            public ComponentEntry(ShipDatabase.TierComponent component) : base(component)
            {
                m_Component = component;
            }

            public string Ship { get { return m_Component.getShip().getDescription().ship_name; } }
            public int Tier { get { return m_Component.TierNumber; } }
            public string Component { get { return m_Component.getName(); } }
            public int Instance { get { return m_Component.getInstanceNumber(); } }
        }

        private System.ComponentModel.IContainer components = null;
        private CheckBox checkBox_ShowHidden;
        private CheckBox checkBox_ComponentEfficiencyEnhancer;
        private Button button_FilterShips;
        private DataGridView dataGridView_MainView;
        private ComboBox comboBox_SummaryCostSelection;
        private Label label_SummaryEntryCount;
        private DataGridView dataGridView_SummaryResources;
        private DataGridView dataGridView_SummaryMaterials;
        private DataGridView dataGridView_SummarySpecialty;
        private TextBox textBox_Description;
        private DataGridView dataGridView_DescriptionCost;

        public FormShips()
        {
            InitializeComponent();

            // These are assigned before initialize is called, so the template's fields already
            // point at this window's controls when it runs.
            m_SummaryCostSelection = comboBox_SummaryCostSelection;
            m_DGV_SummaryResources = dataGridView_SummaryResources;
            m_DGV_SummaryMaterials = dataGridView_SummaryMaterials;
            m_DGV_SummarySpecialty = dataGridView_SummarySpecialty;
            m_LabelSummaryEntryCount = label_SummaryEntryCount;
            m_DGV_MainView = dataGridView_MainView;
            m_DGV_DescriptionCost = dataGridView_DescriptionCost;
            m_TextBox_Description = textBox_Description;
            m_CheckBox_ShowHidden = checkBox_ShowHidden;

            initialize(ShipDatabase.m_ShipDatabase.getCostDatabase());
        }

        private void FormShips_Load(object sender, EventArgs e)
        {
            // Template set-up runs before any rows are bound. Rows keep the order of
            // getComponentList, and an empty list binds an empty grid.
            formLoad();

            List<ComponentEntry> viewData = new List<ComponentEntry>();
            foreach (ShipDatabase.TierComponent component in ShipDatabase.m_ShipDatabase.getComponentList())
            {
                viewData.Add(new ComponentEntry(component));
            }

            bindMainView(viewData);
        }

        private void button_FilterShips_Click(object sender, EventArgs e)
        {
            // ShowDialog blocks until the filter closes, and the using block disposes it before
            // the refresh. The refresh therefore sees the Hidden flags the dialog set on the
            // ships. The filter also receives the highest Shipyard level.
            using (ShipFilter shipFilter = new ShipFilter(ShipDatabase.m_ShipDatabase, BuildingDatabase.getMaxLevel("Shipyard")))
            {
                shipFilter.ShowDialog(this);
            }

            refreshMainView(isShowReadyOnly(), false);
        }

        // Components of the ships hidden in the ship filter never show
        protected override bool isDisplayEntry(DatabaseEntry baseEntry)
        {
            ShipDatabase.TierComponent component = (ShipDatabase.TierComponent)baseEntry;

            // A hidden ship hides all of its components, even when Show hidden is ticked. A hidden
            // component of a visible ship shows only while the box is ticked. Example: ship
            // hidden, component not hidden, box ticked gives false.
            return !component.getShip().Hidden && (!component.Hidden || checkBox_ShowHidden.Checked);
        }

        // The prior levels of a component are the components of its ship's lower tiers
        protected override void completePriorLevels(DatabaseEntry currentEntry, CurrencyManager cm, int row, int columnSelected)
        {
            ShipDatabase.TierComponent currentComponent = (ShipDatabase.TierComponent)currentEntry;

            // priorRow is both the index into m_DatabaseViewData and the row passed to
            // completeRow. Example: completing a Raven tier-3 component completes every not yet
            // completed Raven tier-1 and tier-2 component of any name or instance. No other
            // component of tier 3 and nothing of another ship is completed.
            for (int priorRow = 0; priorRow < m_DatabaseViewData.Count; priorRow++)
            {
                ShipDatabase.TierComponent component = (ShipDatabase.TierComponent)m_DatabaseViewData[priorRow].getDatabaseEntry();

                if (component.getShip() == currentComponent.getShip() && component.TierNumber < currentComponent.TierNumber && !component.Completed)
                {
                    completeRow(cm, priorRow, columnSelected);
                }
            }
        }

        // Completed research and the enhancer change the costs
        protected override void updateCalculations()
        {
            // Actual costs are recomputed from the enhancer box before the template's calculation
            // runs, so that calculation works from the refreshed values.
            ShipDatabase.refreshActuals(checkBox_ComponentEfficiencyEnhancer.Checked);

            base.updateCalculations();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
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
            this.checkBox_ComponentEfficiencyEnhancer = new System.Windows.Forms.CheckBox();
            this.button_FilterShips = new System.Windows.Forms.Button();
            this.dataGridView_MainView = new System.Windows.Forms.DataGridView();
            this.comboBox_SummaryCostSelection = new System.Windows.Forms.ComboBox();
            this.label_SummaryEntryCount = new System.Windows.Forms.Label();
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
            // checkBox_ComponentEfficiencyEnhancer
            // 
            this.checkBox_ComponentEfficiencyEnhancer.Location = new System.Drawing.Point(122, 12);
            this.checkBox_ComponentEfficiencyEnhancer.Name = "checkBox_ComponentEfficiencyEnhancer";
            this.checkBox_ComponentEfficiencyEnhancer.Size = new System.Drawing.Size(220, 24);
            this.checkBox_ComponentEfficiencyEnhancer.TabIndex = 3;
            this.checkBox_ComponentEfficiencyEnhancer.Text = "Component efficiency enhancer";
            this.checkBox_ComponentEfficiencyEnhancer.CheckedChanged += new System.EventHandler(this.checkBox_Refresh_CheckedChanged);
            // 
            // button_FilterShips
            // 
            this.button_FilterShips.Location = new System.Drawing.Point(362, 10);
            this.button_FilterShips.Name = "button_FilterShips";
            this.button_FilterShips.Size = new System.Drawing.Size(90, 26);
            this.button_FilterShips.TabIndex = 5;
            this.button_FilterShips.Text = "Filter ships";
            this.button_FilterShips.UseVisualStyleBackColor = true;
            this.button_FilterShips.Click += new System.EventHandler(this.button_FilterShips_Click);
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
            // FormShips
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1092, 708);
            this.Controls.Add(this.dataGridView_DescriptionCost);
            this.Controls.Add(this.textBox_Description);
            this.Controls.Add(this.dataGridView_SummarySpecialty);
            this.Controls.Add(this.dataGridView_SummaryMaterials);
            this.Controls.Add(this.dataGridView_SummaryResources);
            this.Controls.Add(this.label_SummaryEntryCount);
            this.Controls.Add(this.comboBox_SummaryCostSelection);
            this.Controls.Add(this.dataGridView_MainView);
            this.Controls.Add(this.button_FilterShips);
            this.Controls.Add(this.checkBox_ComponentEfficiencyEnhancer);
            this.Controls.Add(this.checkBox_ShowHidden);
            this.Name = "FormShips";
            this.Text = "Ships";
            this.Load += new System.EventHandler(this.FormShips_Load);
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
