using DevExpress.XtraBars.Navigation;

namespace Desmear.Schedule.Forms
{
    partial class FormDesmear : FormEvent
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timerGrid = new System.Windows.Forms.Timer(this.components);
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.splitChart = new System.Windows.Forms.SplitContainer();
            this.tabCarInfo = new DevExpress.XtraTab.XtraTabControl();
            this.tabCarAni = new DevExpress.XtraTab.XtraTabPage();
            this.pnlTank = new System.Windows.Forms.Panel();
            this.tabCarSch = new DevExpress.XtraTab.XtraTabPage();
            this.carSchedule = new DevExpress.XtraCharts.ChartControl();
            this.timeSchedule = new DevExpress.XtraCharts.ChartControl();
            this.panel3 = new System.Windows.Forms.Panel();
            this.dgvJig = new System.Windows.Forms.DataGridView();
            this.colJigID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colJigState = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colJigStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colJigLoc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colJigMin = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colJigMax = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label8 = new System.Windows.Forms.Label();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.panel2 = new System.Windows.Forms.Panel();
            this.tabInfo = new DevExpress.XtraBars.Navigation.TabPane();
            this.tabTank = new DevExpress.XtraBars.Navigation.TabNavigationPage();
            this.dgvTank = new DevExpress.XtraGrid.GridControl();
            this.gviwTank = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridState = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridDripUsed = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridGroupNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridTankNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridSubSeq = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.tabRecipe = new DevExpress.XtraBars.Navigation.TabNavigationPage();
            this.dgvRecipe = new DevExpress.XtraGrid.GridControl();
            this.gviwRecipe = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridRcpID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridParamName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridLowValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridHighValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridTankGroup = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridSeqNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.label6 = new System.Windows.Forms.Label();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.panel1 = new System.Windows.Forms.Panel();
            this.dgvProc = new System.Windows.Forms.DataGridView();
            this.colProcID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colProcLot = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colProcTank = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colInTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colProcOutTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colProcMoveTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colProcRemainTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label5 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).BeginInit();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitChart)).BeginInit();
            this.splitChart.Panel1.SuspendLayout();
            this.splitChart.Panel2.SuspendLayout();
            this.splitChart.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabCarInfo)).BeginInit();
            this.tabCarInfo.SuspendLayout();
            this.tabCarAni.SuspendLayout();
            this.tabCarSch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.carSchedule)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeSchedule)).BeginInit();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvJig)).BeginInit();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabInfo)).BeginInit();
            this.tabInfo.SuspendLayout();
            this.tabTank.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTank)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gviwTank)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            this.tabRecipe.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvRecipe)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gviwRecipe)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvProc)).BeginInit();
            this.SuspendLayout();
            // 
            // timerGrid
            // 
            this.timerGrid.Enabled = true;
            this.timerGrid.Interval = 1000;
            this.timerGrid.Tick += new System.EventHandler(this.timerGrid_Tick);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Location = new System.Drawing.Point(0, 731);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1251, 22);
            this.statusStrip1.TabIndex = 6;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // splitContainer3
            // 
            this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer3.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer3.Location = new System.Drawing.Point(0, 0);
            this.splitContainer3.Name = "splitContainer3";
            // 
            // splitContainer3.Panel1
            // 
            this.splitContainer3.Panel1.Controls.Add(this.splitChart);
            // 
            // splitContainer3.Panel2
            // 
            this.splitContainer3.Panel2.Controls.Add(this.panel3);
            this.splitContainer3.Panel2.Controls.Add(this.splitter2);
            this.splitContainer3.Panel2.Controls.Add(this.panel2);
            this.splitContainer3.Panel2.Controls.Add(this.splitter1);
            this.splitContainer3.Panel2.Controls.Add(this.panel1);
            this.splitContainer3.Size = new System.Drawing.Size(1251, 731);
            this.splitContainer3.SplitterDistance = 651;
            this.splitContainer3.TabIndex = 2;
            // 
            // splitChart
            // 
            this.splitChart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitChart.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitChart.IsSplitterFixed = true;
            this.splitChart.Location = new System.Drawing.Point(0, 0);
            this.splitChart.Name = "splitChart";
            this.splitChart.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitChart.Panel1
            // 
            this.splitChart.Panel1.Controls.Add(this.tabCarInfo);
            // 
            // splitChart.Panel2
            // 
            this.splitChart.Panel2.Controls.Add(this.timeSchedule);
            this.splitChart.Size = new System.Drawing.Size(651, 731);
            this.splitChart.SplitterDistance = 132;
            this.splitChart.TabIndex = 2;
            // 
            // tabCarInfo
            // 
            this.tabCarInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabCarInfo.Location = new System.Drawing.Point(0, 0);
            this.tabCarInfo.Name = "tabCarInfo";
            this.tabCarInfo.SelectedTabPage = this.tabCarAni;
            this.tabCarInfo.Size = new System.Drawing.Size(651, 132);
            this.tabCarInfo.TabIndex = 3;
            this.tabCarInfo.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabCarAni,
            this.tabCarSch});
            // 
            // tabCarAni
            // 
            this.tabCarAni.Controls.Add(this.pnlTank);
            this.tabCarAni.ImageOptions.Image = global::Desmear.Schedule.Properties.Resources.CarMove;
            this.tabCarAni.ImageOptions.Padding = new System.Windows.Forms.Padding(0);
            this.tabCarAni.Name = "tabCarAni";
            this.tabCarAni.Size = new System.Drawing.Size(645, 101);
            this.tabCarAni.Text = "Car Animation";
            // 
            // pnlTank
            // 
            this.pnlTank.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlTank.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlTank.Location = new System.Drawing.Point(0, 0);
            this.pnlTank.Margin = new System.Windows.Forms.Padding(10);
            this.pnlTank.Name = "pnlTank";
            this.pnlTank.Padding = new System.Windows.Forms.Padding(10);
            this.pnlTank.Size = new System.Drawing.Size(645, 101);
            this.pnlTank.TabIndex = 5;
            this.pnlTank.Resize += new System.EventHandler(this.pnlTank_Resize);
            // 
            // tabCarSch
            // 
            this.tabCarSch.Controls.Add(this.carSchedule);
            this.tabCarSch.ImageOptions.Image = global::Desmear.Schedule.Properties.Resources.CarSch;
            this.tabCarSch.ImageOptions.Padding = new System.Windows.Forms.Padding(0);
            this.tabCarSch.Name = "tabCarSch";
            this.tabCarSch.Size = new System.Drawing.Size(645, 101);
            this.tabCarSch.Text = "Car Schedule";
            // 
            // carSchedule
            // 
            this.carSchedule.Dock = System.Windows.Forms.DockStyle.Fill;
            this.carSchedule.Legend.Name = "Default Legend";
            this.carSchedule.Location = new System.Drawing.Point(0, 0);
            this.carSchedule.Name = "carSchedule";
            this.carSchedule.SeriesSerializable = new DevExpress.XtraCharts.Series[0];
            this.carSchedule.Size = new System.Drawing.Size(645, 101);
            this.carSchedule.TabIndex = 2;
            this.carSchedule.CustomDrawCrosshair += new DevExpress.XtraCharts.CustomDrawCrosshairEventHandler(this.carSchedule_CustomDrawCrosshair);
            // 
            // timeSchedule
            // 
            this.timeSchedule.CrosshairOptions.ShowValueLine = true;
            this.timeSchedule.Dock = System.Windows.Forms.DockStyle.Fill;
            this.timeSchedule.Legend.Name = "Default Legend";
            this.timeSchedule.Location = new System.Drawing.Point(0, 0);
            this.timeSchedule.Name = "timeSchedule";
            this.timeSchedule.SeriesSerializable = new DevExpress.XtraCharts.Series[0];
            this.timeSchedule.Size = new System.Drawing.Size(651, 595);
            this.timeSchedule.TabIndex = 1;
            this.timeSchedule.CustomDrawCrosshair += new DevExpress.XtraCharts.CustomDrawCrosshairEventHandler(this.timeSchedule_CustomDrawCrosshair);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.dgvJig);
            this.panel3.Controls.Add(this.label8);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 566);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(596, 165);
            this.panel3.TabIndex = 8;
            // 
            // dgvJig
            // 
            this.dgvJig.AllowUserToAddRows = false;
            this.dgvJig.AllowUserToResizeRows = false;
            this.dgvJig.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvJig.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colJigID,
            this.colJigState,
            this.colJigStatus,
            this.colJigLoc,
            this.colJigMin,
            this.colJigMax});
            this.dgvJig.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvJig.Location = new System.Drawing.Point(0, 25);
            this.dgvJig.Name = "dgvJig";
            this.dgvJig.RowHeadersVisible = false;
            this.dgvJig.RowTemplate.Height = 23;
            this.dgvJig.Size = new System.Drawing.Size(596, 140);
            this.dgvJig.TabIndex = 7;
            // 
            // colJigID
            // 
            this.colJigID.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colJigID.HeaderText = "ID";
            this.colJigID.Name = "colJigID";
            this.colJigID.ReadOnly = true;
            this.colJigID.Width = 41;
            // 
            // colJigState
            // 
            this.colJigState.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colJigState.HeaderText = "State";
            this.colJigState.Name = "colJigState";
            this.colJigState.ReadOnly = true;
            this.colJigState.Width = 58;
            // 
            // colJigStatus
            // 
            this.colJigStatus.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colJigStatus.HeaderText = "Status";
            this.colJigStatus.Name = "colJigStatus";
            this.colJigStatus.ReadOnly = true;
            this.colJigStatus.Width = 65;
            // 
            // colJigLoc
            // 
            this.colJigLoc.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colJigLoc.HeaderText = "Location";
            this.colJigLoc.Name = "colJigLoc";
            this.colJigLoc.ReadOnly = true;
            this.colJigLoc.Width = 78;
            // 
            // colJigMin
            // 
            this.colJigMin.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colJigMin.HeaderText = "Min";
            this.colJigMin.Name = "colJigMin";
            this.colJigMin.ReadOnly = true;
            this.colJigMin.Width = 51;
            // 
            // colJigMax
            // 
            this.colJigMax.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colJigMax.HeaderText = "Max";
            this.colJigMax.Name = "colJigMax";
            this.colJigMax.ReadOnly = true;
            // 
            // label8
            // 
            this.label8.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.label8.Dock = System.Windows.Forms.DockStyle.Top;
            this.label8.Font = new System.Drawing.Font("돋움체", 9.75F, System.Drawing.FontStyle.Bold);
            this.label8.ForeColor = System.Drawing.Color.White;
            this.label8.Location = new System.Drawing.Point(0, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(596, 25);
            this.label8.TabIndex = 6;
            this.label8.Text = "Carrier Info";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // splitter2
            // 
            this.splitter2.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter2.Location = new System.Drawing.Point(0, 548);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(596, 18);
            this.splitter2.TabIndex = 7;
            this.splitter2.TabStop = false;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.tabInfo);
            this.panel2.Controls.Add(this.label6);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 260);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(596, 288);
            this.panel2.TabIndex = 6;
            // 
            // tabInfo
            // 
            this.tabInfo.Controls.Add(this.tabTank);
            this.tabInfo.Controls.Add(this.tabRecipe);
            this.tabInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabInfo.Location = new System.Drawing.Point(0, 22);
            this.tabInfo.Name = "tabInfo";
            this.tabInfo.Pages.AddRange(new DevExpress.XtraBars.Navigation.NavigationPageBase[] {
            this.tabTank,
            this.tabRecipe});
            this.tabInfo.RegularSize = new System.Drawing.Size(596, 266);
            this.tabInfo.SelectedPage = this.tabTank;
            this.tabInfo.Size = new System.Drawing.Size(596, 266);
            this.tabInfo.TabIndex = 9;
            this.tabInfo.Text = "TANK";
            // 
            // tabTank
            // 
            this.tabTank.BackgroundImage = global::Desmear.Schedule.Properties.Resources.Tank;
            this.tabTank.Caption = "Tank";
            this.tabTank.Controls.Add(this.dgvTank);
            tabTank.ImageOptions.Image = global::Desmear.Schedule.Properties.Resources.Tank;
            tabTank.ItemShowMode = DevExpress.XtraBars.Navigation.ItemShowMode.ImageAndText;
            this.tabTank.Name = "tabTank";
            this.tabTank.PageText = "Tank";
            tabTank.Properties.ShowMode = DevExpress.XtraBars.Navigation.ItemShowMode.ImageAndText;
            this.tabTank.Size = new System.Drawing.Size(578, 218);
            // 
            // dgvTank
            // 
            this.dgvTank.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvTank.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.dgvTank.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.dgvTank.Location = new System.Drawing.Point(0, 0);
            this.dgvTank.MainView = this.gviwTank;
            this.dgvTank.Name = "dgvTank";
            this.dgvTank.Size = new System.Drawing.Size(578, 218);
            this.dgvTank.TabIndex = 1;
            this.dgvTank.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gviwTank,
            this.gridView2});
            // 
            // gviwTank
            // 
            this.gviwTank.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridID,
            this.gridType,
            this.gridState,
            this.gridStatus,
            this.gridDripUsed,
            this.gridGroupNo,
            this.gridTankNo,
            this.gridSubSeq});
            this.gviwTank.GridControl = this.dgvTank;
            this.gviwTank.Name = "gviwTank";
            this.gviwTank.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.gviwTank.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.gviwTank.OptionsBehavior.AllowFixedGroups = DevExpress.Utils.DefaultBoolean.True;
            this.gviwTank.OptionsBehavior.Editable = false;
            this.gviwTank.OptionsBehavior.EditingMode = DevExpress.XtraGrid.Views.Grid.GridEditingMode.EditForm;
            this.gviwTank.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gridTankNo, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.gviwTank.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.gviwTank_RowCellStyle);
            // 
            // gridID
            // 
            this.gridID.Caption = "ID";
            this.gridID.FieldName = "ID";
            this.gridID.Name = "gridID";
            this.gridID.UnboundType = DevExpress.Data.UnboundColumnType.String;
            this.gridID.Visible = true;
            this.gridID.VisibleIndex = 0;
            // 
            // gridType
            // 
            this.gridType.Caption = "Type";
            this.gridType.FieldName = "Type";
            this.gridType.Name = "gridType";
            this.gridType.Visible = true;
            this.gridType.VisibleIndex = 1;
            // 
            // gridState
            // 
            this.gridState.Caption = "Used";
            this.gridState.FieldName = "Used";
            this.gridState.Name = "gridState";
            this.gridState.OptionsEditForm.Visible = DevExpress.Utils.DefaultBoolean.False;
            this.gridState.UnboundType = DevExpress.Data.UnboundColumnType.String;
            this.gridState.Visible = true;
            this.gridState.VisibleIndex = 2;
            // 
            // gridStatus
            // 
            this.gridStatus.Caption = "Status";
            this.gridStatus.FieldName = "Status";
            this.gridStatus.Name = "gridStatus";
            this.gridStatus.OptionsEditForm.Visible = DevExpress.Utils.DefaultBoolean.False;
            this.gridStatus.UnboundType = DevExpress.Data.UnboundColumnType.String;
            this.gridStatus.Visible = true;
            this.gridStatus.VisibleIndex = 3;
            // 
            // gridDripUsed
            // 
            this.gridDripUsed.Caption = "DripUsed";
            this.gridDripUsed.FieldName = "DripUsed";
            this.gridDripUsed.Name = "gridDripUsed";
            this.gridDripUsed.Visible = true;
            this.gridDripUsed.VisibleIndex = 4;
            // 
            // gridGroupNo
            // 
            this.gridGroupNo.Caption = "GroupNo";
            this.gridGroupNo.FieldName = "GroupNo";
            this.gridGroupNo.Name = "gridGroupNo";
            this.gridGroupNo.UnboundType = DevExpress.Data.UnboundColumnType.Integer;
            this.gridGroupNo.Visible = true;
            this.gridGroupNo.VisibleIndex = 5;
            // 
            // gridTankNo
            // 
            this.gridTankNo.Caption = "TankNo";
            this.gridTankNo.FieldName = "TankNo";
            this.gridTankNo.Name = "gridTankNo";
            this.gridTankNo.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            this.gridTankNo.UnboundType = DevExpress.Data.UnboundColumnType.Integer;
            this.gridTankNo.Visible = true;
            this.gridTankNo.VisibleIndex = 6;
            // 
            // gridSubSeq
            // 
            this.gridSubSeq.Caption = "SubSeq";
            this.gridSubSeq.FieldName = "SubSeq";
            this.gridSubSeq.Name = "gridSubSeq";
            this.gridSubSeq.UnboundType = DevExpress.Data.UnboundColumnType.Integer;
            this.gridSubSeq.Visible = true;
            this.gridSubSeq.VisibleIndex = 7;
            // 
            // gridView2
            // 
            this.gridView2.GridControl = this.dgvTank;
            this.gridView2.Name = "gridView2";
            // 
            // tabRecipe
            // 
            this.tabRecipe.Caption = "RECIPE";
            this.tabRecipe.Controls.Add(this.dgvRecipe);
            tabRecipe.ImageOptions.Image = global::Desmear.Schedule.Properties.Resources.Recipe;
            tabRecipe.ItemShowMode = DevExpress.XtraBars.Navigation.ItemShowMode.ImageAndText;
            this.tabRecipe.Name = "tabRecipe";
            tabRecipe.Properties.ShowMode = DevExpress.XtraBars.Navigation.ItemShowMode.ImageAndText;
            this.tabRecipe.Size = new System.Drawing.Size(578, 218);
            // 
            // dgvRecipe
            // 
            this.dgvRecipe.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvRecipe.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.dgvRecipe.EmbeddedNavigator.Buttons.EndEdit.Enabled = false;
            this.dgvRecipe.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.dgvRecipe.EmbeddedNavigator.Buttons.PrevPage.Enabled = false;
            this.dgvRecipe.Location = new System.Drawing.Point(0, 0);
            this.dgvRecipe.MainView = this.gviwRecipe;
            this.dgvRecipe.Name = "dgvRecipe";
            this.dgvRecipe.Size = new System.Drawing.Size(578, 218);
            this.dgvRecipe.TabIndex = 3;
            this.dgvRecipe.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gviwRecipe,
            this.gridView1});
            // 
            // gviwRecipe
            // 
            this.gviwRecipe.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridRcpID,
            this.gridParamName,
            this.gridLowValue,
            this.gridValue,
            this.gridHighValue,
            this.gridTankGroup,
            this.gridSeqNo});
            this.gviwRecipe.GridControl = this.dgvRecipe;
            this.gviwRecipe.GroupCount = 1;
            this.gviwRecipe.Name = "gviwRecipe";
            this.gviwRecipe.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.gviwRecipe.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.gviwRecipe.OptionsBehavior.AllowFixedGroups = DevExpress.Utils.DefaultBoolean.True;
            this.gviwRecipe.OptionsBehavior.Editable = false;
            this.gviwRecipe.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gridRcpID, DevExpress.Data.ColumnSortOrder.Ascending),
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gridSeqNo, DevExpress.Data.ColumnSortOrder.Ascending)});
            // 
            // gridRcpID
            // 
            this.gridRcpID.Caption = "RcpID";
            this.gridRcpID.FieldName = "RcpID";
            this.gridRcpID.Name = "gridRcpID";
            this.gridRcpID.OptionsEditForm.Visible = DevExpress.Utils.DefaultBoolean.True;
            this.gridRcpID.UnboundType = DevExpress.Data.UnboundColumnType.String;
            this.gridRcpID.Visible = true;
            this.gridRcpID.VisibleIndex = 1;
            // 
            // gridParamName
            // 
            this.gridParamName.Caption = "ParamName";
            this.gridParamName.FieldName = "RcpName";
            this.gridParamName.Name = "gridParamName";
            this.gridParamName.OptionsEditForm.Visible = DevExpress.Utils.DefaultBoolean.True;
            this.gridParamName.UnboundType = DevExpress.Data.UnboundColumnType.String;
            this.gridParamName.Visible = true;
            this.gridParamName.VisibleIndex = 0;
            // 
            // gridLowValue
            // 
            this.gridLowValue.Caption = "LowValue";
            this.gridLowValue.FieldName = "LowValue";
            this.gridLowValue.Name = "gridLowValue";
            this.gridLowValue.UnboundType = DevExpress.Data.UnboundColumnType.Integer;
            this.gridLowValue.Visible = true;
            this.gridLowValue.VisibleIndex = 1;
            // 
            // gridValue
            // 
            this.gridValue.Caption = "Value";
            this.gridValue.FieldName = "Value";
            this.gridValue.Name = "gridValue";
            this.gridValue.Visible = true;
            this.gridValue.VisibleIndex = 2;
            // 
            // gridHighValue
            // 
            this.gridHighValue.Caption = "HighValue";
            this.gridHighValue.FieldName = "HighValue";
            this.gridHighValue.Name = "gridHighValue";
            this.gridHighValue.Visible = true;
            this.gridHighValue.VisibleIndex = 3;
            // 
            // gridTankGroup
            // 
            this.gridTankGroup.Caption = "TankGroup";
            this.gridTankGroup.FieldName = "TankGroup";
            this.gridTankGroup.Name = "gridTankGroup";
            this.gridTankGroup.OptionsEditForm.Visible = DevExpress.Utils.DefaultBoolean.False;
            this.gridTankGroup.UnboundType = DevExpress.Data.UnboundColumnType.Integer;
            this.gridTankGroup.Visible = true;
            this.gridTankGroup.VisibleIndex = 4;
            // 
            // gridSeqNo
            // 
            this.gridSeqNo.Caption = "SeqNo";
            this.gridSeqNo.FieldName = "SeqNo";
            this.gridSeqNo.Name = "gridSeqNo";
            this.gridSeqNo.OptionsEditForm.Visible = DevExpress.Utils.DefaultBoolean.True;
            this.gridSeqNo.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            this.gridSeqNo.UnboundType = DevExpress.Data.UnboundColumnType.Integer;
            this.gridSeqNo.Visible = true;
            this.gridSeqNo.VisibleIndex = 5;
            // 
            // gridView1
            // 
            this.gridView1.GridControl = this.dgvRecipe;
            this.gridView1.Name = "gridView1";
            // 
            // label6
            // 
            this.label6.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.label6.Dock = System.Windows.Forms.DockStyle.Top;
            this.label6.Font = new System.Drawing.Font("돋움체", 9.75F, System.Drawing.FontStyle.Bold);
            this.label6.ForeColor = System.Drawing.Color.White;
            this.label6.Location = new System.Drawing.Point(0, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(596, 22);
            this.label6.TabIndex = 8;
            this.label6.Text = "Tank/Recipe Info";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter1.Location = new System.Drawing.Point(0, 250);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(596, 10);
            this.splitter1.TabIndex = 5;
            this.splitter1.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.dgvProc);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(596, 250);
            this.panel1.TabIndex = 4;
            // 
            // dgvProc
            // 
            this.dgvProc.AllowUserToAddRows = false;
            this.dgvProc.AllowUserToResizeRows = false;
            this.dgvProc.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvProc.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colProcID,
            this.colProcLot,
            this.colProcTank,
            this.colInTime,
            this.colProcOutTime,
            this.colProcMoveTime,
            this.colProcRemainTime});
            this.dgvProc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvProc.Location = new System.Drawing.Point(0, 24);
            this.dgvProc.Name = "dgvProc";
            this.dgvProc.RowHeadersVisible = false;
            this.dgvProc.RowTemplate.Height = 23;
            this.dgvProc.Size = new System.Drawing.Size(596, 226);
            this.dgvProc.TabIndex = 5;
            // 
            // colProcID
            // 
            this.colProcID.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colProcID.HeaderText = "ID";
            this.colProcID.Name = "colProcID";
            this.colProcID.ReadOnly = true;
            // 
            // colProcLot
            // 
            this.colProcLot.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colProcLot.HeaderText = "LotID";
            this.colProcLot.Name = "colProcLot";
            this.colProcLot.ReadOnly = true;
            // 
            // colProcTank
            // 
            this.colProcTank.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colProcTank.HeaderText = "TankID";
            this.colProcTank.Name = "colProcTank";
            this.colProcTank.ReadOnly = true;
            // 
            // colInTime
            // 
            this.colInTime.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colInTime.HeaderText = "투입시간";
            this.colInTime.Name = "colInTime";
            this.colInTime.ReadOnly = true;
            // 
            // colProcOutTime
            // 
            this.colProcOutTime.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colProcOutTime.HeaderText = "배출시간";
            this.colProcOutTime.Name = "colProcOutTime";
            this.colProcOutTime.ReadOnly = true;
            // 
            // colProcMoveTime
            // 
            this.colProcMoveTime.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colProcMoveTime.HeaderText = "이동시간";
            this.colProcMoveTime.Name = "colProcMoveTime";
            this.colProcMoveTime.ReadOnly = true;
            // 
            // colProcRemainTime
            // 
            this.colProcRemainTime.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colProcRemainTime.HeaderText = "남은시간";
            this.colProcRemainTime.Name = "colProcRemainTime";
            this.colProcRemainTime.ReadOnly = true;
            // 
            // label5
            // 
            this.label5.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.label5.Dock = System.Windows.Forms.DockStyle.Top;
            this.label5.Font = new System.Drawing.Font("돋움체", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.label5.ForeColor = System.Drawing.Color.White;
            this.label5.Location = new System.Drawing.Point(0, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(596, 24);
            this.label5.TabIndex = 4;
            this.label5.Text = "Process Info";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // FormDesmear
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1251, 753);
            this.Controls.Add(this.splitContainer3);
            this.Controls.Add(this.statusStrip1);
            this.Name = "FormDesmear";
            this.Text = "FormDesmear";
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).EndInit();
            this.splitContainer3.ResumeLayout(false);
            this.splitChart.Panel1.ResumeLayout(false);
            this.splitChart.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitChart)).EndInit();
            this.splitChart.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabCarInfo)).EndInit();
            this.tabCarInfo.ResumeLayout(false);
            this.tabCarAni.ResumeLayout(false);
            this.tabCarSch.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.carSchedule)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeSchedule)).EndInit();
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvJig)).EndInit();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabInfo)).EndInit();
            this.tabInfo.ResumeLayout(false);
            this.tabTank.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvTank)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gviwTank)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            this.tabRecipe.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvRecipe)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gviwRecipe)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvProc)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
