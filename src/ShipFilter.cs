/*
 * Lists the ships from a ShipDatabase in a grid so the user can set each ship's Hidden flag. On
 * load, refreshShipView wraps each ship that fits the shipyard level in a ShipFilterView, sorts
 * the list with EntryComparer and binds it to the grid. The Hide column writes straight through to
 * the ship objects. Hide All and Show All set the flag on every ship in the database and then
 * rebuild the view.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

namespace GaltaLia
{
    // Dialog for choosing which ships are hidden
    public class ShipFilter : System.Windows.Forms.Form
    {
        private ShipDatabase m_ShipDatabase;
        /// <summary>
        /// A level of 0 or less shows every ship. Otherwise ships that need a higher shipyard level
        /// are left out of the grid.
        /// </summary>
        private int m_ShipyardLevel = 0;

        private System.Windows.Forms.CurrencyManager m_ShipViewCurrencyManager;
        private List<ShipFilterView> m_ShipFilterView;

        private System.ComponentModel.IContainer components;
        private DataGridView dataGridView_Ships;
        private Button button_Done;
        private Button button_HideAll;
        private Button button_ShowAll;

        /// <summary>
        /// Each public property becomes a grid column when the list is bound. Hide is the only one
        /// with a setter, so it is the only column made editable.
        /// </summary>
        public class ShipFilterView 
        {
            private ShipDatabase.Ship m_Ship;
            
            // Default constructor required for binding.
            public ShipFilterView() {}
            public ShipFilterView(ShipDatabase.Ship ship)
            {
                m_Ship = ship;
            }

            // Accessors for the ship manifest view
            public bool Hide 
            { 
                // The getter and setter go to the wrapped ship itself, so a tick in the grid
                // changes that ship's Hidden flag.
                get { return m_Ship.Hidden; } 
                set { m_Ship.Hidden = value; }
            }
            public string Ship { get { return m_Ship.getDescription().ship_name; } }
            public string Faction { get { return m_Ship.getDescription().faction; } }
            public string Class { get { return m_Ship.getDescription().ship_class; } }
            public int Shipyard {  get { return m_Ship.RequiredShipyardLevel; } }
        }

        // This defines a custom comparer to sort the various ship manifest entries
        // This will sort (in order of highest priority to lowest) :
        //      1. Un-hidden items to be first, hidden items to be second
        //      2. Lower shipyard level takes priority
        //      3. Sort by ship name
        public class EntryComparer : IComparer<ShipFilterView>
        {
            /// <summary>
            /// A null entry sorts before any other entry. For example, a shown ship at level 3
            /// comes before a hidden ship at level 1, and two shown ships at level 2 are ordered by
            /// name.
            /// </summary>
            public int Compare(ShipFilterView x, ShipFilterView y) 
            {
                if (x == y) { return 0; }
                else if (x == null) { return -1; }
                else if (y == null) { return 1; }

                int result;

                // Shipyard level and name only break ties between entries with the same Hide
                // value. When the values differ, the entry whose Hide is false wins.
                if (x.Hide == y.Hide)
                {
                    if (x.Shipyard < y.Shipyard) { result = -1; }
                    else if (x.Shipyard > y.Shipyard) { result = 1; }
                    else { result = String.Compare(x.Ship, y.Ship); }
                }
                else if (y.Hide) { result = -1; }
                else { result = 1; }
                return result;
            }
        }

        public ShipFilter(ShipDatabase shipDatabase, int shipyardLevel)
        {
            m_ShipDatabase = shipDatabase;
            m_ShipyardLevel = shipyardLevel;

            //
            // The InitializeComponent() call is required for Windows Forms designer support.
            //
            InitializeComponent();
        }

        private void refreshShipView()
        {
            m_ShipFilterView = new List<ShipFilterView>();
            foreach (ShipDatabase.Ship ship in m_ShipDatabase.getShipList())
            {
                // Filter out the ships which are not yet available based on our current shipyard level
                // A shipyard level of <= 0 means we are displaying all ships
                bool display = true;
                // With a shipyard level of 2, a ship needing level 3 is skipped and a ship needing
                // level 2 is shown.
                if (m_ShipyardLevel > 0 && ship.RequiredShipyardLevel > m_ShipyardLevel) {  display = false; }
                if (display) {  m_ShipFilterView.Add( new ShipFilterView(ship)); }
            }

            // Sort the filter view
            m_ShipFilterView.Sort(new EntryComparer());

            // Sorting happens only when the list is rebuilt, so ticking Hide in the grid does not
            // move the row until the next refresh.
            dataGridView_Ships.DataSource = m_ShipFilterView;
            // Must come after DataSource is set, because the columns are created when the list is
            // bound.
            dataGridView_Ships.Columns["Hide"].ReadOnly = false;
            m_ShipViewCurrencyManager = (CurrencyManager)dataGridView_Ships.BindingContext[m_ShipFilterView];

            // Performs an initial column resize based on the text
            utility.autoResizeColumns(dataGridView_Ships);
        }

        /// <summary>
        /// Changes every ship in the database, including ships filtered out of the grid by the
        /// shipyard level.
        /// </summary>
        private void updateHide(bool bHide)
        {
            // Loop through the ships and mark as hidden or shown
            foreach (ShipDatabase.Ship ship in m_ShipDatabase.getShipList())
            {
                ship.Hidden = bHide;            
            }
        }


        private void button_HideAll_Click(object sender, EventArgs e)
        {
            updateHide(true);
            // Rebuilding re-sorts the rows and makes the grid show the new flag values.
            refreshShipView();
        }

        private void button_ShowAll_Click(object sender, EventArgs e)
        {
            updateHide(false);
            refreshShipView();
        }


        private void button_Done_Click(object sender, EventArgs e)
        {
            // There is no save step, because edits were already made on the ship objects.
            Close();
        }


        private void ShipFilter_Load(object sender, EventArgs e)
        {
            // Set up the ship manifest
            dataGridView_Ships.RowHeadersVisible = false;
            dataGridView_Ships.BackgroundColor = Color.White;
            // Grid styling is set first, then the list is built and bound for the first time.
            refreshShipView();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Designer components are released only on explicit disposal. The base form is
            // disposed in both cases.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.dataGridView_Ships = new System.Windows.Forms.DataGridView();
            this.button_Done = new System.Windows.Forms.Button();
            this.button_HideAll = new System.Windows.Forms.Button();
            this.button_ShowAll = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_Ships)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView_Ships
            // 
            this.dataGridView_Ships.AllowUserToAddRows = false;
            this.dataGridView_Ships.AllowUserToDeleteRows = false;
            this.dataGridView_Ships.AllowUserToOrderColumns = true;
            this.dataGridView_Ships.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView_Ships.Location = new System.Drawing.Point(50, 27);
            this.dataGridView_Ships.Name = "dataGridView_Ships";
            this.dataGridView_Ships.RowHeadersWidth = 62;
            this.dataGridView_Ships.RowTemplate.Height = 28;
            this.dataGridView_Ships.Size = new System.Drawing.Size(588, 470);
            this.dataGridView_Ships.TabIndex = 6;
            // 
            // button_Done
            // 
            this.button_Done.Location = new System.Drawing.Point(314, 527);
            this.button_Done.Name = "button_Done";
            this.button_Done.Size = new System.Drawing.Size(75, 31);
            this.button_Done.TabIndex = 7;
            this.button_Done.Text = "Done";
            this.button_Done.UseVisualStyleBackColor = true;
            this.button_Done.Click += new System.EventHandler(this.button_Done_Click);
            // 
            // button_HideAll
            // 
            this.button_HideAll.Location = new System.Drawing.Point(666, 193);
            this.button_HideAll.Name = "button_HideAll";
            this.button_HideAll.Size = new System.Drawing.Size(86, 31);
            this.button_HideAll.TabIndex = 9;
            this.button_HideAll.Text = "Hide All";
            this.button_HideAll.UseVisualStyleBackColor = true;
            this.button_HideAll.Click += new System.EventHandler(this.button_HideAll_Click);
            // 
            // button_ShowAll
            // 
            this.button_ShowAll.Location = new System.Drawing.Point(666, 251);
            this.button_ShowAll.Name = "button_ShowAll";
            this.button_ShowAll.Size = new System.Drawing.Size(86, 31);
            this.button_ShowAll.TabIndex = 10;
            this.button_ShowAll.Text = "Show All";
            this.button_ShowAll.UseVisualStyleBackColor = true;
            this.button_ShowAll.Click += new System.EventHandler(this.button_ShowAll_Click);
            // 
            // ShipFilter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(791, 576);
            this.Controls.Add(this.button_ShowAll);
            this.Controls.Add(this.button_HideAll);
            this.Controls.Add(this.button_Done);
            this.Controls.Add(this.dataGridView_Ships);
            this.Name = "ShipFilter";
            this.Text = "Filter Ships";
            this.Load += new System.EventHandler(this.ShipFilter_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_Ships)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
