namespace ConfigStorage
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Resources;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    public partial class MainForm : Form
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetBandVisible(object target, bool value)
        {
            ((DataGridViewBand)target).Visible = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetColumnWidth(object target, int value)
        {
            ((DataGridViewColumn)target).Width = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color GetControlLightColor()
        {
            return SystemColors.ControlLight;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAnchor(object target, AnchorStyles value)
        {
            ((Control)target).Anchor = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetPayPalImage()
        {
            return DreamboxPlayer.Properties.Resources.paypal;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AttachTimerTick(object target, object value)
        {
            ((Timer)target).Tick += (EventHandler)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDefaultExt(object target, object value)
        {
            ((FileDialog)target).DefaultExt = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFilter(object target, object value)
        {
            ((FileDialog)target).Filter = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTitle(object target, object value)
        {
            ((FileDialog)target).Title = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAutoScaleDimensions(object target, SizeF value)
        {
            ((ContainerControl)target).AutoScaleDimensions = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAutoScaleMode(object target, AutoScaleMode value)
        {
            ((ContainerControl)target).AutoScaleMode = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetClientSize(object target, Size value)
        {
            ((Form)target).ClientSize = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetControls(object target)
        {
            return ((Control)target).Controls;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetIcon(object target, object value)
        {
            ((Form)target).Icon = (Icon)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlName(object target, object value)
        {
            ((Control)target).Name = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AttachFormClosing(object target, object value)
        {
            ((Form)target).FormClosing += (FormClosingEventHandler)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AttachLoad(object target, object value)
        {
            ((Form)target).Load += (EventHandler)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AttachShown(object target, object value)
        {
            ((Form)target).Shown += (EventHandler)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void EndComponentInit(object target)
        {
            ((ISupportInitialize)target).EndInit();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PerformControlLayout(object target)
        {
            ((Control)target).PerformLayout();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResumeLayoutOnControl(object target, bool value)
        {
            ((Control)target).ResumeLayout(value);
        }

        private System.ComponentModel.IContainer components;
        private MenuStrip menuStrip;
        private ToolStripMenuItem deinterlaceMenu;
        private ToolStripMenuItem blendMenuItem;
        private ToolStripMenuItem xMenuItem;
        private ToolStripMenuItem disableMenuItem;
        private ToolStripMenuItem boxMenu;
        private ToolStripMenuItem wakeUpMenuItem;
        private ToolStrip playerStrip;
        private ToolStripButton recordToggleButton;
        private ToolStripComboBox audioTrackBox;
        private ToolStripTextBox commandBox;
        private ToolStripButton sendButton;
        private ToolStripButton foldButton;
        private ToolStripButton payPalButton;
        private ToolStrip boxStrip;
        private ToolStripComboBox channelKindBox;
        private ToolStripButton zapButton;
        private ToolStripButton boxRecordButton;
        private ToolStripButton refreshButton;
        private ToolStripButton clearButton;
        private ToolStripButton restartButton;
        private ToolStripButton rebootButton;
        private ToolStripButton standbyButton;
        private ToolStripButton wakeUpButton;
        private SplitContainer splitContainer;
        private DataGridView bouquetGrid;
        private DataGridViewTextBoxColumn bouquetNameColumn;
        private DataGridViewTextBoxColumn bouquetReferenceColumn;
        private DataGridView channelGrid;
        private DataGridViewTextBoxColumn channelNameColumn;
        private DataGridViewTextBoxColumn channelReferenceColumn;
        private TableLayoutPanel fieldsPanel;
        private TextBox addressBox;
        private TextBox usernameBox;
        private TextBox passwordBox;
        private TextBox streamUsernameBox;
        private TextBox streamPasswordBox;
        private Button connectButton;
        private TextBox titleBox;
        private TextBox timeBox;
        private TextBox descriptionBox;
        private Timer audioTrackTimer;
        private Timer powerTimer;
        private SaveFileDialog recordingDialog;

        // The settings and the box client, the player's standard input (playerInput) and output,
        // and what is playing and recording.
        private DreamboxPlayer.Configuration configuration;
        private l.LanguageCatalog channelService;
        private System.IO.StreamWriter playerInput;
        private System.IO.StreamReader playerOutput;
        private l.ChannelItem PlayingChannel;
        private int SelectedAudioTrack;
        private bool LanguagesLoaded;
        private bool PowerStateRestart;
        private bool PowerStateReboot;
        private bool PowerStateStandby;
        private bool DeinterlaceBlend;
        private bool DeinterlaceX;
        private bool DeinterlaceDisable;
        private System.Diagnostics.Process StreamingProcess;
        private System.Diagnostics.Process RecordingProcess;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip = new MenuStrip();
            this.deinterlaceMenu = new ToolStripMenuItem();
            this.blendMenuItem = new ToolStripMenuItem();
            this.xMenuItem = new ToolStripMenuItem();
            this.disableMenuItem = new ToolStripMenuItem();
            this.boxMenu = new ToolStripMenuItem();
            this.wakeUpMenuItem = new ToolStripMenuItem();
            this.playerStrip = new ToolStrip();
            this.recordToggleButton = new ToolStripButton();
            this.audioTrackBox = new ToolStripComboBox();
            this.commandBox = new ToolStripTextBox();
            this.sendButton = new ToolStripButton();
            this.foldButton = new ToolStripButton();
            this.payPalButton = new ToolStripButton();
            this.boxStrip = new ToolStrip();
            this.channelKindBox = new ToolStripComboBox();
            this.zapButton = new ToolStripButton();
            this.boxRecordButton = new ToolStripButton();
            this.refreshButton = new ToolStripButton();
            this.clearButton = new ToolStripButton();
            this.restartButton = new ToolStripButton();
            this.rebootButton = new ToolStripButton();
            this.standbyButton = new ToolStripButton();
            this.wakeUpButton = new ToolStripButton();
            this.splitContainer = new SplitContainer();
            this.bouquetGrid = new DataGridView();
            this.bouquetNameColumn = new DataGridViewTextBoxColumn();
            this.bouquetReferenceColumn = new DataGridViewTextBoxColumn();
            this.channelGrid = new DataGridView();
            this.channelNameColumn = new DataGridViewTextBoxColumn();
            this.channelReferenceColumn = new DataGridViewTextBoxColumn();
            this.fieldsPanel = new TableLayoutPanel();
            this.addressBox = new TextBox();
            this.usernameBox = new TextBox();
            this.passwordBox = new TextBox();
            this.streamUsernameBox = new TextBox();
            this.streamPasswordBox = new TextBox();
            this.connectButton = new Button();
            this.titleBox = new TextBox();
            this.timeBox = new TextBox();
            this.descriptionBox = new TextBox();
            this.audioTrackTimer = new Timer(this.components);
            this.powerTimer = new Timer(this.components);
            this.recordingDialog = new SaveFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.bouquetGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.channelGrid)).BeginInit();
            this.menuStrip.SuspendLayout();
            this.playerStrip.SuspendLayout();
            this.boxStrip.SuspendLayout();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.fieldsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new ToolStripItem[] { this.deinterlaceMenu, this.boxMenu });
            SetControlName(this.menuStrip, "menuStrip");
            this.deinterlaceMenu.Text = "Deinterlace";
            this.deinterlaceMenu.DropDownItems.AddRange(new ToolStripItem[] { this.blendMenuItem, this.xMenuItem, this.disableMenuItem });
            this.blendMenuItem.Text = "Blend";
            this.blendMenuItem.Click += new System.EventHandler(this.OnDeinterlaceBlendClick);
            this.xMenuItem.Text = "X";
            this.xMenuItem.Click += new System.EventHandler(this.OnDeinterlaceXClick);
            this.disableMenuItem.Text = "Disable";
            this.disableMenuItem.Click += new System.EventHandler(this.OnDeinterlaceDisableClick);
            this.boxMenu.Text = "Box";
            this.boxMenu.DropDownItems.AddRange(new ToolStripItem[] { this.wakeUpMenuItem });
            this.wakeUpMenuItem.Text = "Wake up";
            this.wakeUpMenuItem.Click += new System.EventHandler(this.HandleWakeUpMenuClick);
            // 
            // playerStrip
            // 
            this.playerStrip.Items.AddRange(new ToolStripItem[] { this.recordToggleButton, this.audioTrackBox, this.commandBox, this.sendButton, this.foldButton, this.payPalButton });
            SetControlName(this.playerStrip, "playerStrip");
            this.recordToggleButton.Text = App.Resources.ResourceDecryptor.akp(1304);
            this.recordToggleButton.Click += new System.EventHandler(this.HandleRecordToggle);
            this.audioTrackBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.audioTrackBox.ToolTipText = "Audio track";
            this.audioTrackBox.SelectedIndexChanged += new System.EventHandler(this.OnAudioTrackSelected);
            this.commandBox.TextBox.MinimumSize = new Size(160, 0);
            this.commandBox.ToolTipText = "Player command";
            this.sendButton.Text = "Send";
            this.sendButton.Click += new System.EventHandler(this.OnSendClick);
            this.foldButton.Text = App.Resources.ResourceDecryptor.akp(1264);
            this.foldButton.Click += new System.EventHandler(this.OnFoldClick);
            this.payPalButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.payPalButton.Image = (Image)GetPayPalImage();
            this.payPalButton.ImageScaling = ToolStripItemImageScaling.None;
            this.payPalButton.ToolTipText = "Buy";
            this.payPalButton.Click += new System.EventHandler(this.OpenPurchasePage);
            // 
            // boxStrip
            // 
            this.boxStrip.Items.AddRange(new ToolStripItem[] { this.channelKindBox, this.zapButton, this.boxRecordButton, this.refreshButton, this.clearButton, this.restartButton, this.rebootButton, this.standbyButton, this.wakeUpButton });
            SetControlName(this.boxStrip, "boxStrip");
            this.channelKindBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.channelKindBox.Items.AddRange(new object[] { "TV", "Radio" });
            this.channelKindBox.SelectedIndex = 0;
            this.channelKindBox.SelectedIndexChanged += new System.EventHandler(this.OnChannelKindChanged);
            this.zapButton.Text = "Zap";
            this.zapButton.Click += new System.EventHandler(this.OnZapClick);
            this.boxRecordButton.Text = "Record on box";
            this.boxRecordButton.Click += new System.EventHandler(this.OnRecordClick);
            this.refreshButton.Text = "Refresh";
            this.refreshButton.Click += new System.EventHandler(this.OnRefreshClick);
            this.clearButton.Text = "Clear";
            this.clearButton.Click += new System.EventHandler(this.OnClearClick);
            this.restartButton.Text = "Restart GUI";
            this.restartButton.Click += new System.EventHandler(this.HandleRestartClick);
            this.rebootButton.Text = "Reboot";
            this.rebootButton.Click += new System.EventHandler(this.HandleRebootClick);
            this.standbyButton.Text = "Standby";
            this.standbyButton.Click += new System.EventHandler(this.HandleStandbyClick);
            this.wakeUpButton.Text = "Wake up";
            this.wakeUpButton.Click += new System.EventHandler(this.HandleWakeUpClick);
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = DockStyle.Fill;
            SetControlName(this.splitContainer, "splitContainer");
            this.splitContainer.Panel1.Controls.Add(this.channelGrid);
            this.splitContainer.Panel1.Controls.Add(this.bouquetGrid);
            this.splitContainer.Panel2.Controls.Add(this.fieldsPanel);
            this.splitContainer.Size = new Size(960, 550);
            this.splitContainer.SplitterDistance = 600;
            // 
            // bouquetGrid
            // 
            this.InitializeGrid(this.bouquetGrid, this.bouquetNameColumn, this.bouquetReferenceColumn);
            this.bouquetGrid.Dock = DockStyle.Left;
            SetControlName(this.bouquetGrid, "bouquetGrid");
            this.bouquetGrid.Width = 300;
            this.bouquetGrid.CellClick += new DataGridViewCellEventHandler(this.OnBouquetCellClick);
            this.bouquetGrid.CellDoubleClick += new DataGridViewCellEventHandler(this.OnBouquetCellDoubleClick);
            this.bouquetGrid.CellToolTipTextNeeded += new DataGridViewCellToolTipTextNeededEventHandler(this.OnBouquetToolTipNeeded);
            // 
            // channelGrid
            // 
            this.InitializeGrid(this.channelGrid, this.channelNameColumn, this.channelReferenceColumn);
            this.channelGrid.Dock = DockStyle.Fill;
            SetControlName(this.channelGrid, "channelGrid");
            this.channelGrid.CellClick += new DataGridViewCellEventHandler(this.OnChannelCellClick);
            this.channelGrid.CellToolTipTextNeeded += new DataGridViewCellToolTipTextNeededEventHandler(this.OnChannelToolTipNeeded);
            // 
            // fieldsPanel
            // 
            this.fieldsPanel.ColumnCount = 2;
            this.fieldsPanel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.fieldsPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.fieldsPanel.Dock = DockStyle.Fill;
            SetControlName(this.fieldsPanel, "fieldsPanel");
            this.AddField("Address", this.addressBox);
            this.AddField("Username", this.usernameBox);
            this.AddField("Password", this.passwordBox);
            this.AddField("Stream username", this.streamUsernameBox);
            this.AddField("Stream password", this.streamPasswordBox);
            this.passwordBox.UseSystemPasswordChar = true;
            this.streamPasswordBox.UseSystemPasswordChar = true;
            this.connectButton.Text = "Connect";
            this.connectButton.Click += new System.EventHandler(this.OnConnectClick);
            this.fieldsPanel.Controls.Add(this.connectButton, 1, 5);
            this.AddField("Title", this.titleBox);
            this.AddField("Time", this.timeBox);
            this.AddField("Description", this.descriptionBox);
            this.titleBox.ReadOnly = true;
            this.timeBox.ReadOnly = true;
            this.descriptionBox.Multiline = true;
            this.descriptionBox.ReadOnly = true;
            this.descriptionBox.Height = 120;
            // 
            // audioTrackTimer: polls the player's audio tracks while a stream starts.
            // 
            this.audioTrackTimer.Interval = 1000;
            AttachTimerTick(this.audioTrackTimer, new System.EventHandler(this.LoadAudioTracks));
            // 
            // powerTimer: gives the form back after a restart or reboot command.
            // 
            this.powerTimer.Interval = 5000;
            AttachTimerTick(this.powerTimer, new System.EventHandler(this.OnPowerTimerTick));
            // 
            // recordingDialog
            // 
            SetDefaultExt(this.recordingDialog, "ts");
            SetFilter(this.recordingDialog, "Transport stream (*.ts)|*.ts|All files (*.*)|*.*");
            SetTitle(this.recordingDialog, "Record to file");
            // 
            // MainForm
            // 
            SetAutoScaleDimensions(this, new SizeF(6F, 13F));
            SetAutoScaleMode(this, AutoScaleMode.Font);
            SetClientSize(this, new Size(960, 600));
            ((Control.ControlCollection)GetControls(this)).Add(this.splitContainer);
            ((Control.ControlCollection)GetControls(this)).Add(this.boxStrip);
            ((Control.ControlCollection)GetControls(this)).Add(this.playerStrip);
            ((Control.ControlCollection)GetControls(this)).Add(this.menuStrip);
            this.MainMenuStrip = this.menuStrip;
            SetControlName(this, "MainForm");
            this.Text = "Dreambox Player";
            AttachFormClosing(this, new FormClosingEventHandler(this.OnFormClosing));
            AttachLoad(this, new System.EventHandler(this.OnMainFormLoad));
            AttachShown(this, new System.EventHandler(this.OnMainFormShown));
            EndComponentInit(this.bouquetGrid);
            EndComponentInit(this.channelGrid);
            ResumeLayoutOnControl(this.menuStrip, false);
            PerformControlLayout(this.menuStrip);
            ResumeLayoutOnControl(this.playerStrip, false);
            PerformControlLayout(this.playerStrip);
            ResumeLayoutOnControl(this.boxStrip, false);
            PerformControlLayout(this.boxStrip);
            ResumeLayoutOnControl(this.fieldsPanel, false);
            ResumeLayoutOnControl(this.splitContainer.Panel1, false);
            ResumeLayoutOnControl(this.splitContainer.Panel2, false);
            ResumeLayoutOnControl(this.splitContainer, false);
            ResumeLayoutOnControl(this, false);
            PerformControlLayout(this);
        }

        /// <summary>
        /// A read-only list of ChannelItems: a Name column and a hidden Reference column.
        /// </summary>
        private void InitializeGrid(DataGridView grid, DataGridViewTextBoxColumn nameColumn, DataGridViewTextBoxColumn referenceColumn)
        {
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.AutoGenerateColumns = false;
            grid.BackgroundColor = GetControlLightColor();
            grid.Columns.AddRange(new DataGridViewColumn[] { nameColumn, referenceColumn });
            grid.ReadOnly = true;
            grid.RowHeadersVisible = false;
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            nameColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            nameColumn.DataPropertyName = "Name";
            nameColumn.HeaderText = "Name";
            referenceColumn.DataPropertyName = "Reference";
            referenceColumn.HeaderText = "Reference";
            SetBandVisible(referenceColumn, false);
        }

        private void AddField(string label, TextBox box)
        {
            int row = (this.fieldsPanel.Controls.Count + 1) / 2;
            Label caption = new Label();
            caption.AutoSize = true;
            caption.Text = label;
            box.Dock = DockStyle.Fill;
            SetAnchor(caption, AnchorStyles.Left);
            this.fieldsPanel.Controls.Add(caption, 0, row);
            this.fieldsPanel.Controls.Add(box, 1, row);
        }

        private delegate void VoidCallback();
    }
}
