/*
 * Shows a single shared window for browsing and editing per-application system variables, and also
 * answers variable lookups and updates from other code through its public get, set and create
 * methods. The left tree is rebuilt from a table delivered by the SystemVariable singleton's fill
 * event. Selecting an application node loads that application's variable table, either cached on
 * the node's TreeExpandsObject or fetched from the server as XML, and binds it to the grid.
 * Focusing a grid row copies its fields into the editor panel, and leaving the row or committing
 * an editor writes them back through SystemVariable update calls followed by
 * AllSystemVariable_Opertion. User-group titles are fetched per group, cached per app code and
 * pushed into the global YHZMC property. Most paths end in Save, and closing the window saves and
 * hides it instead of disposing it.
 */
using ClassDefine;
using DataCommunications;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList.Nodes;
using Global;
using GuageEquipment;
using PublicVariable;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace SystemVariable
{
    /// <summary>
    /// 实现系统中用到的系统变量管理功能
    /// 从服务器获取相关系统的变量列表、业务类参数信息等
    /// 实现系统变量的新增、删除、修改等功能
    /// </summary>
    public class MainForm: System.Windows.Forms.Form, ISystemVarControl, ClassDefine.ISystemVariable
    {
        /// <summary>
        /// Designer container for components such as the context menu; Dispose releases it only
        /// when InitializeComponent has run and set it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.PanelControl panelControl_SystemVariable;
        private DevExpress.XtraEditors.PanelControl panelControl_Button;
        private DevExpress.XtraEditors.SimpleButton simpleButton_Cancel;
        private DevExpress.XtraEditors.SimpleButton simpleButton_Save;
        private DevExpress.XtraEditors.SimpleButton simpleButton_Delete;
        private DevExpress.XtraEditors.SimpleButton simpleButton_Add;
        private DevExpress.XtraEditors.SplitterControl splitterControl1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn_SystemInfo;
        private DevExpress.XtraEditors.PanelControl panelControl_Setting;
        private DevExpress.XtraEditors.GroupControl groupControl_Default;
        private DevExpress.XtraEditors.GroupControl groupControl_Variable;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit_VALUE;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit_QZBDS;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit_XSMS;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit_MRZ;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit_Type1;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit_Type;
        private DevExpress.XtraGrid.GridControl gridControl_SystemVariable;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView_SystemVariableTable;
        private DevExpress.XtraGrid.GridControl gridControl_PublicVariable;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView_PublicVariable;
        private DevExpress.XtraTreeList.TreeList treeList_SystemVariable;
        private DevExpress.XtraEditors.GroupControl groupControl_YHZ;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit_YHZ;
        private DevExpress.XtraEditors.LabelControl labelControl_YHZ;
        private DevExpress.XtraEditors.LabelControl labelControl_yhmch;
        private DevExpress.XtraEditors.LabelControl labelControl_yhmqc;
        private DevExpress.XtraEditors.GroupControl groupControl_Baseinfo;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.LabelControl labelControl_blbt;
        private DevExpress.XtraEditors.LabelControl labelControl_blmc;
        private DevExpress.XtraEditors.LabelControl labelControl_DataType;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit_DataType;
        private DevExpress.XtraEditors.TextEdit textEdit_blbt;
        private DevExpress.XtraEditors.TextEdit textEdit_blmc;
        private DevExpress.XtraEditors.CheckEdit checkEdit_FormTitle;
        private DevExpress.XtraEditors.CheckEdit checkEdit_Menu;
        private DevExpress.XtraEditors.CheckEdit checkEdit_xs;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn_Appcode;
        private LabelControl labelControl_Title;
        private LabelControl labelControl8;
        private PanelControl panelControl_GridControl;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem toolStripMenuItem_Refresh;
        /// <summary>
        /// Backing field for GetIntance; it is created on first request and is never cleared in
        /// this class, so the constructor runs once per process.
        /// </summary>
        private static MainForm vMainForm = null;
        /// <summary>
        /// When false, the constructor skips loading the system table, and the public get, set and
        /// create methods return empty text, null or false without calling SystemVariable.
        /// </summary>
        private static bool vIsEnabled = true;
        /// <summary>
        /// Progress window shown while a tree node loads; it is configured once in the constructor
        /// and hidden again in finally blocks.
        /// </summary>
        FrmGuage vWaitForm;
        /// <summary>
        /// SystemVariable singleton captured at construction; other methods also call
        /// SystemVariable.GetIntance() directly, and both refer to the object that GetIntance
        /// returns.
        /// </summary>
        private SystemVariable vSystemVariable;
        /// <summary>
        /// Cache of user-group names keyed as "xtid-serverip-serverid-port-appcode"; both
        /// getYHZName and SetYHZNAME create it on first use.
        /// </summary>
        public Dictionary<string, string> vYHZNameDictionaryList;
        /// <summary>
        /// 判断控件是否是临时容器创建的在进行控件创建的时候
        /// </summary>
        public bool IsTempControl = false;
        /// <summary>
        /// 私有的字典变量值缓存容器
        /// key 为 app_code
        /// value 为 Dictionary<YHZMC, YHZBT_USERS>
        /// </summary>
        private  Dictionary<string, Hashtable> vDictionaryValue = new Dictionary<string, Hashtable>();
        /// <summary>
        /// Static pass-through to StaticAttrible.YHM; YHMArriable reads that same value as the user
        /// name to look up on the server.
        /// </summary>
        public static string YHM
        {
            get
            {
                return StaticAttrible.YHM;
            }
            set
            {
                StaticAttrible.YHM = value;
            }
        }
        /// <summary>
        /// Static pass-through to StaticAttrible.YHMM, so setting it here changes the value seen
        /// everywhere else that reads StaticAttrible.
        /// </summary>
        public static string YHMM
        {
            get
            {
                return StaticAttrible.YHMM;
            }
            set
            {
                StaticAttrible.YHMM = value;
            }
        }
        /// <summary>
        /// Only takes effect on the constructor if it is set before the first GetIntance call;
        /// later changes affect only later calls to the public accessors.
        /// </summary>
        public static bool IsEnabled
        {
            get
            {
                return vIsEnabled;
            }
            set
            {
                vIsEnabled = value;
            }
        }
        /// <summary>
        /// Private, so the only way to get an instance is GetIntance. It picks one of two setups
        /// depending on the IsTempControlFrame global property.
        /// </summary>
        private MainForm()
        {
            // The global property, when present, must hold a bool; any other type makes the cast
            // throw and the constructor fail.
            if (PublicVariable.GlobalProperty.GetInstance().GetPropertyValue("IsTempControlFrame") != null)
                IsTempControl = (bool)PublicVariable.GlobalProperty.GetInstance().GetPropertyValue("IsTempControlFrame");

           

            // The wait form is built here even in the temp-control case, because
            // FocusedNodeChanged and the refresh handler hide it unconditionally in their finally
            // blocks.
            vWaitForm = new FrmGuage();
            vWaitForm.IsBothProgressBar = false;
            vWaitForm.ShowIcon = false;
            vWaitForm.ShowInTaskbar = false;
           
            // The singleton is fetched before the branch because both the full UI path and the
            // temp-control path query it.
            vSystemVariable = SystemVariable.GetIntance();
            // In a temp-control frame InitializeComponent is skipped, so every designer control
            // field stays null and only the non-UI accessors are meant to be used.
            if (!IsTempControl)
            {
                InitializeComponent();
                ApplyGlobalUIResource();
                // The handler is attached before the system table is loaded below, so a fill
                // raised by that load can reach the tree.
                vSystemVariable.FillTreeEvent += new FillTreeEventHandler(vSystemVariable_FillTreeEvent);
                if (vIsEnabled == true)
                {
                    // When InitSystemVaribleSystemTable reports false, the application list is
                    // requested from the server with getIntegrationSystems(0), passed to
                    // InitSystemTable, and IsGetKM_E05 is set to true.
                    if (vSystemVariable.InitSystemVaribleSystemTable() == false)
                    {
                        string ResultValue = DataCommunication.GetInstance().getIntegrationSystems(0);
                        vSystemVariable.InitSystemTable(ResultValue);
                        SystemVariable.GetIntance().IsGetKM_E05 = true;
                    }
                }
            }
            else
            {
                // The temp-control path never contacts the server here; IsGetKM_E05 simply mirrors
                // the result of InitSystemVaribleSystemTable, and the else pairs with the inner
                // if.
                if (vIsEnabled == true)
                    if (vSystemVariable.InitSystemVaribleSystemTable() == true)
                        SystemVariable.GetIntance().IsGetKM_E05 = true;
                    else
                        SystemVariable.GetIntance().IsGetKM_E05 = false;
            }
        }
        /// <summary>
        /// Standard WinForms disposal; components is null when InitializeComponent was skipped,
        /// which the null check covers.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Designer-built layout: tree on the left, grid area filling the rest, then the settings
        /// panel and the button bar docked at the bottom. Item order in comboBoxEdit_XSMS (manual,
        /// list, reference list, tree) is the 0 to 3 code order used by the xsms formatter and the
        /// row-focus handlers. The default-value group starts hidden at width 10, the public grid
        /// starts hidden, and the Save button starts hidden at the Cancel button's position, so the
        /// Save click handler is reached through FormClosing.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            this.panelControl_SystemVariable = new DevExpress.XtraEditors.PanelControl();
            this.panelControl_GridControl = new DevExpress.XtraEditors.PanelControl();
            this.gridControl_SystemVariable = new DevExpress.XtraGrid.GridControl();
            this.gridView_SystemVariableTable = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridControl_PublicVariable = new DevExpress.XtraGrid.GridControl();
            this.gridView_PublicVariable = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.panelControl_Setting = new DevExpress.XtraEditors.PanelControl();
            this.groupControl_YHZ = new DevExpress.XtraEditors.GroupControl();
            this.labelControl_Title = new DevExpress.XtraEditors.LabelControl();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl_yhmch = new DevExpress.XtraEditors.LabelControl();
            this.labelControl_yhmqc = new DevExpress.XtraEditors.LabelControl();
            this.comboBoxEdit_YHZ = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl_YHZ = new DevExpress.XtraEditors.LabelControl();
            this.groupControl_Variable = new DevExpress.XtraEditors.GroupControl();
            this.comboBoxEdit_VALUE = new DevExpress.XtraEditors.ComboBoxEdit();
            this.comboBoxEdit_QZBDS = new DevExpress.XtraEditors.ComboBoxEdit();
            this.comboBoxEdit_XSMS = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.groupControl_Default = new DevExpress.XtraEditors.GroupControl();
            this.comboBoxEdit_MRZ = new DevExpress.XtraEditors.ComboBoxEdit();
            this.comboBoxEdit_Type1 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.comboBoxEdit_Type = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.groupControl_Baseinfo = new DevExpress.XtraEditors.GroupControl();
            this.checkEdit_xs = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit_FormTitle = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit_Menu = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl_DataType = new DevExpress.XtraEditors.LabelControl();
            this.comboBoxEdit_DataType = new DevExpress.XtraEditors.ComboBoxEdit();
            this.textEdit_blbt = new DevExpress.XtraEditors.TextEdit();
            this.textEdit_blmc = new DevExpress.XtraEditors.TextEdit();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl_blbt = new DevExpress.XtraEditors.LabelControl();
            this.labelControl_blmc = new DevExpress.XtraEditors.LabelControl();
            this.panelControl_Button = new DevExpress.XtraEditors.PanelControl();
            this.simpleButton_Cancel = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton_Save = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton_Delete = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton_Add = new DevExpress.XtraEditors.SimpleButton();
            this.splitterControl1 = new DevExpress.XtraEditors.SplitterControl();
            this.treeList_SystemVariable = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumn_SystemInfo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn_Appcode = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem_Refresh = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl_SystemVariable)).BeginInit();
            this.panelControl_SystemVariable.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl_GridControl)).BeginInit();
            this.panelControl_GridControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl_SystemVariable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView_SystemVariableTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl_PublicVariable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView_PublicVariable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl_Setting)).BeginInit();
            this.panelControl_Setting.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl_YHZ)).BeginInit();
            this.groupControl_YHZ.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit_YHZ.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl_Variable)).BeginInit();
            this.groupControl_Variable.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit_VALUE.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit_QZBDS.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit_XSMS.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl_Default)).BeginInit();
            this.groupControl_Default.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit_MRZ.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit_Type1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit_Type.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl_Baseinfo)).BeginInit();
            this.groupControl_Baseinfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit_xs.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit_FormTitle.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit_Menu.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit_DataType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit_blbt.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit_blmc.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl_Button)).BeginInit();
            this.panelControl_Button.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeList_SystemVariable)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelControl_SystemVariable
            // 
            this.panelControl_SystemVariable.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl_SystemVariable.Controls.Add(this.panelControl_GridControl);
            this.panelControl_SystemVariable.Controls.Add(this.panelControl_Setting);
            this.panelControl_SystemVariable.Controls.Add(this.panelControl_Button);
            this.panelControl_SystemVariable.Controls.Add(this.splitterControl1);
            this.panelControl_SystemVariable.Controls.Add(this.treeList_SystemVariable);
            this.panelControl_SystemVariable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControl_SystemVariable.Location = new System.Drawing.Point(0, 0);
            this.panelControl_SystemVariable.Name = "panelControl_SystemVariable";
            this.panelControl_SystemVariable.Size = new System.Drawing.Size(882, 517);
            this.panelControl_SystemVariable.TabIndex = 0;
            // 
            // panelControl_GridControl
            // 
            this.panelControl_GridControl.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.panelControl_GridControl.Appearance.Options.UseBackColor = true;
            this.panelControl_GridControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl_GridControl.Controls.Add(this.gridControl_SystemVariable);
            this.panelControl_GridControl.Controls.Add(this.gridControl_PublicVariable);
            this.panelControl_GridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControl_GridControl.Location = new System.Drawing.Point(178, 0);
            this.panelControl_GridControl.Name = "panelControl_GridControl";
            this.panelControl_GridControl.Size = new System.Drawing.Size(704, 346);
            this.panelControl_GridControl.TabIndex = 5;
            // 
            // gridControl_SystemVariable
            // 
            this.gridControl_SystemVariable.EmbeddedNavigator.Name = "";
            gridLevelNode1.RelationName = "Level1";
            this.gridControl_SystemVariable.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.gridControl_SystemVariable.Location = new System.Drawing.Point(5, 26);
            this.gridControl_SystemVariable.MainView = this.gridView_SystemVariableTable;
            this.gridControl_SystemVariable.Name = "gridControl_SystemVariable";
            this.gridControl_SystemVariable.Size = new System.Drawing.Size(390, 166);
            this.gridControl_SystemVariable.TabIndex = 4;
            this.gridControl_SystemVariable.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView_SystemVariableTable});
            // 
            // gridView_SystemVariableTable
            // 
            this.gridView_SystemVariableTable.GridControl = this.gridControl_SystemVariable;
            this.gridView_SystemVariableTable.Name = "gridView_SystemVariableTable";
            this.gridView_SystemVariableTable.OptionsCustomization.AllowColumnMoving = false;
            this.gridView_SystemVariableTable.OptionsView.ShowGroupPanel = false;
            this.gridView_SystemVariableTable.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowForFocusedRow;
            this.gridView_SystemVariableTable.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridView_SystemVariableTable_FocusedRowChanged);
            this.gridView_SystemVariableTable.DataSourceChanged += new System.EventHandler(this.gridView_SystemVariableTable_DataSourceChanged);
            // 
            // gridControl_PublicVariable
            // 
            this.gridControl_PublicVariable.EmbeddedNavigator.Name = "";
            this.gridControl_PublicVariable.Location = new System.Drawing.Point(410, 101);
            this.gridControl_PublicVariable.MainView = this.gridView_PublicVariable;
            this.gridControl_PublicVariable.Name = "gridControl_PublicVariable";
            this.gridControl_PublicVariable.Size = new System.Drawing.Size(307, 168);
            this.gridControl_PublicVariable.TabIndex = 4;
            this.gridControl_PublicVariable.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView_PublicVariable});
            this.gridControl_PublicVariable.Visible = false;
            // 
            // gridView_PublicVariable
            // 
            this.gridView_PublicVariable.GridControl = this.gridControl_PublicVariable;
            this.gridView_PublicVariable.Name = "gridView_PublicVariable";
            this.gridView_PublicVariable.OptionsCustomization.AllowColumnMoving = false;
            this.gridView_PublicVariable.OptionsView.ShowGroupPanel = false;
            this.gridView_PublicVariable.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowForFocusedRow;
            // 
            // panelControl_Setting
            // 
            this.panelControl_Setting.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.panelControl_Setting.Appearance.Options.UseBackColor = true;
            this.panelControl_Setting.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl_Setting.Controls.Add(this.groupControl_YHZ);
            this.panelControl_Setting.Controls.Add(this.groupControl_Variable);
            this.panelControl_Setting.Controls.Add(this.groupControl_Default);
            this.panelControl_Setting.Controls.Add(this.groupControl_Baseinfo);
            this.panelControl_Setting.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControl_Setting.Location = new System.Drawing.Point(178, 346);
            this.panelControl_Setting.Name = "panelControl_Setting";
            this.panelControl_Setting.Size = new System.Drawing.Size(704, 135);
            this.panelControl_Setting.TabIndex = 3;
            // 
            // groupControl_YHZ
            // 
            this.groupControl_YHZ.Controls.Add(this.labelControl_Title);
            this.groupControl_YHZ.Controls.Add(this.labelControl8);
            this.groupControl_YHZ.Controls.Add(this.labelControl_yhmch);
            this.groupControl_YHZ.Controls.Add(this.labelControl_yhmqc);
            this.groupControl_YHZ.Controls.Add(this.comboBoxEdit_YHZ);
            this.groupControl_YHZ.Controls.Add(this.labelControl_YHZ);
            this.groupControl_YHZ.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl_YHZ.Location = new System.Drawing.Point(513, 0);
            this.groupControl_YHZ.Name = "groupControl_YHZ";
            this.groupControl_YHZ.Size = new System.Drawing.Size(191, 135);
            this.groupControl_YHZ.TabIndex = 2;
            this.groupControl_YHZ.Text = "用户属性";
            // 
            // labelControl_Title
            // 
            this.labelControl_Title.Location = new System.Drawing.Point(85, 96);
            this.labelControl_Title.Name = "labelControl_Title";
            this.labelControl_Title.Size = new System.Drawing.Size(0, 14);
            this.labelControl_Title.TabIndex = 15;
            // 
            // labelControl8
            // 
            this.labelControl8.Location = new System.Drawing.Point(12, 97);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new System.Drawing.Size(64, 14);
            this.labelControl8.TabIndex = 14;
            this.labelControl8.Text = "用户组标题:";
            // 
            // labelControl_yhmch
            // 
            this.labelControl_yhmch.Location = new System.Drawing.Point(80, 69);
            this.labelControl_yhmch.Name = "labelControl_yhmch";
            this.labelControl_yhmch.Size = new System.Drawing.Size(0, 14);
            this.labelControl_yhmch.TabIndex = 13;
            // 
            // labelControl_yhmqc
            // 
            this.labelControl_yhmqc.Location = new System.Drawing.Point(10, 69);
            this.labelControl_yhmqc.Name = "labelControl_yhmqc";
            this.labelControl_yhmqc.Size = new System.Drawing.Size(64, 14);
            this.labelControl_yhmqc.TabIndex = 12;
            this.labelControl_yhmqc.Text = "用户名全称:";
            // 
            // comboBoxEdit_YHZ
            // 
            this.comboBoxEdit_YHZ.EditValue = "";
            this.comboBoxEdit_YHZ.Location = new System.Drawing.Point(79, 34);
            this.comboBoxEdit_YHZ.Name = "comboBoxEdit_YHZ";
            this.comboBoxEdit_YHZ.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEdit_YHZ.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxEdit_YHZ.Size = new System.Drawing.Size(109, 21);
            this.comboBoxEdit_YHZ.TabIndex = 11;
            this.comboBoxEdit_YHZ.SelectedIndexChanged += new System.EventHandler(this.comboBoxEdit_YHZ_SelectedIndexChanged);
            // 
            // labelControl_YHZ
            // 
            this.labelControl_YHZ.Location = new System.Drawing.Point(10, 37);
            this.labelControl_YHZ.Name = "labelControl_YHZ";
            this.labelControl_YHZ.Size = new System.Drawing.Size(64, 14);
            this.labelControl_YHZ.TabIndex = 10;
            this.labelControl_YHZ.Text = "用户组名称:";
            // 
            // groupControl_Variable
            // 
            this.groupControl_Variable.Controls.Add(this.comboBoxEdit_VALUE);
            this.groupControl_Variable.Controls.Add(this.comboBoxEdit_QZBDS);
            this.groupControl_Variable.Controls.Add(this.comboBoxEdit_XSMS);
            this.groupControl_Variable.Controls.Add(this.labelControl4);
            this.groupControl_Variable.Controls.Add(this.labelControl5);
            this.groupControl_Variable.Controls.Add(this.labelControl6);
            this.groupControl_Variable.Dock = System.Windows.Forms.DockStyle.Left;
            this.groupControl_Variable.Location = new System.Drawing.Point(310, 0);
            this.groupControl_Variable.Name = "groupControl_Variable";
            this.groupControl_Variable.Size = new System.Drawing.Size(203, 135);
            this.groupControl_Variable.TabIndex = 1;
            this.groupControl_Variable.Text = "变量值设置";
            // 
            // comboBoxEdit_VALUE
            // 
            this.comboBoxEdit_VALUE.Location = new System.Drawing.Point(62, 105);
            this.comboBoxEdit_VALUE.Name = "comboBoxEdit_VALUE";
            this.comboBoxEdit_VALUE.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEdit_VALUE.Size = new System.Drawing.Size(132, 21);
            this.comboBoxEdit_VALUE.TabIndex = 11;
            this.comboBoxEdit_VALUE.SelectedValueChanged += new System.EventHandler(this.comboBoxEdit_VALUE_SelectedValueChanged);
            this.comboBoxEdit_VALUE.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBoxEdit_VALUE_KeyDown);
            // 
            // comboBoxEdit_QZBDS
            // 
            this.comboBoxEdit_QZBDS.EditValue = "";
            this.comboBoxEdit_QZBDS.Enabled = false;
            this.comboBoxEdit_QZBDS.Location = new System.Drawing.Point(62, 68);
            this.comboBoxEdit_QZBDS.Name = "comboBoxEdit_QZBDS";
            this.comboBoxEdit_QZBDS.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEdit_QZBDS.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxEdit_QZBDS.Size = new System.Drawing.Size(132, 21);
            this.comboBoxEdit_QZBDS.TabIndex = 10;
            this.comboBoxEdit_QZBDS.SelectedIndexChanged += new System.EventHandler(this.comboBoxEdit_QZBDS_SelectedIndexChanged);
            // 
            // comboBoxEdit_XSMS
            // 
            this.comboBoxEdit_XSMS.EditValue = "一般手工录入";
            this.comboBoxEdit_XSMS.Location = new System.Drawing.Point(62, 35);
            this.comboBoxEdit_XSMS.Name = "comboBoxEdit_XSMS";
            this.comboBoxEdit_XSMS.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEdit_XSMS.Properties.Items.AddRange(new object[] {
            "一般手工录入",
            "下拉框",
            "参照表下拉框",
            "下拉树"});
            this.comboBoxEdit_XSMS.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxEdit_XSMS.Size = new System.Drawing.Size(132, 21);
            this.comboBoxEdit_XSMS.TabIndex = 9;
            this.comboBoxEdit_XSMS.SelectedIndexChanged += new System.EventHandler(this.comboBoxEdit_XSMS_SelectedIndexChanged);
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(40, 108);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(16, 14);
            this.labelControl4.TabIndex = 8;
            this.labelControl4.Text = "值:";
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(16, 71);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(40, 14);
            this.labelControl5.TabIndex = 7;
            this.labelControl5.Text = "表达式:";
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new System.Drawing.Point(6, 38);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(52, 14);
            this.labelControl6.TabIndex = 6;
            this.labelControl6.Text = "显示模式:";
            // 
            // groupControl_Default
            // 
            this.groupControl_Default.Controls.Add(this.comboBoxEdit_MRZ);
            this.groupControl_Default.Controls.Add(this.comboBoxEdit_Type1);
            this.groupControl_Default.Controls.Add(this.comboBoxEdit_Type);
            this.groupControl_Default.Controls.Add(this.labelControl3);
            this.groupControl_Default.Controls.Add(this.labelControl2);
            this.groupControl_Default.Controls.Add(this.labelControl1);
            this.groupControl_Default.Dock = System.Windows.Forms.DockStyle.Left;
            this.groupControl_Default.Location = new System.Drawing.Point(300, 0);
            this.groupControl_Default.Name = "groupControl_Default";
            this.groupControl_Default.Size = new System.Drawing.Size(10, 135);
            this.groupControl_Default.TabIndex = 0;
            this.groupControl_Default.Text = "默认值设置";
            this.groupControl_Default.Visible = false;
            // 
            // comboBoxEdit_MRZ
            // 
            this.comboBoxEdit_MRZ.Location = new System.Drawing.Point(51, 103);
            this.comboBoxEdit_MRZ.Name = "comboBoxEdit_MRZ";
            this.comboBoxEdit_MRZ.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEdit_MRZ.Size = new System.Drawing.Size(133, 21);
            this.comboBoxEdit_MRZ.TabIndex = 5;
            this.comboBoxEdit_MRZ.SelectedValueChanged += new System.EventHandler(this.comboBoxEdit_MRZ_SelectedValueChanged);
            this.comboBoxEdit_MRZ.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBoxEdit_MRZ_KeyDown);
            // 
            // comboBoxEdit_Type1
            // 
            this.comboBoxEdit_Type1.Enabled = false;
            this.comboBoxEdit_Type1.Location = new System.Drawing.Point(51, 66);
            this.comboBoxEdit_Type1.Name = "comboBoxEdit_Type1";
            this.comboBoxEdit_Type1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEdit_Type1.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxEdit_Type1.Size = new System.Drawing.Size(133, 21);
            this.comboBoxEdit_Type1.TabIndex = 4;
            this.comboBoxEdit_Type1.SelectedIndexChanged += new System.EventHandler(this.comboBoxEdit_Type1_SelectedIndexChanged);
            // 
            // comboBoxEdit_Type
            // 
            this.comboBoxEdit_Type.EditValue = "一般默认值";
            this.comboBoxEdit_Type.Location = new System.Drawing.Point(51, 33);
            this.comboBoxEdit_Type.Name = "comboBoxEdit_Type";
            this.comboBoxEdit_Type.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEdit_Type.Properties.Items.AddRange(new object[] {
            "一般默认值",
            "下拉框默认值",
            "参照表下拉框默认值",
            "下拉树默认值"});
            this.comboBoxEdit_Type.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxEdit_Type.Size = new System.Drawing.Size(133, 21);
            this.comboBoxEdit_Type.TabIndex = 3;
            this.comboBoxEdit_Type.SelectedIndexChanged += new System.EventHandler(this.comboBoxEdit_Type_SelectedIndexChanged);
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(29, 106);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(16, 14);
            this.labelControl3.TabIndex = 2;
            this.labelControl3.Text = "值:";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(5, 69);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(40, 14);
            this.labelControl2.TabIndex = 1;
            this.labelControl2.Text = "表达式:";
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(17, 37);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(28, 14);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "类型:";
            // 
            // groupControl_Baseinfo
            // 
            this.groupControl_Baseinfo.Controls.Add(this.checkEdit_xs);
            this.groupControl_Baseinfo.Controls.Add(this.checkEdit_FormTitle);
            this.groupControl_Baseinfo.Controls.Add(this.checkEdit_Menu);
            this.groupControl_Baseinfo.Controls.Add(this.labelControl_DataType);
            this.groupControl_Baseinfo.Controls.Add(this.comboBoxEdit_DataType);
            this.groupControl_Baseinfo.Controls.Add(this.textEdit_blbt);
            this.groupControl_Baseinfo.Controls.Add(this.textEdit_blmc);
            this.groupControl_Baseinfo.Controls.Add(this.labelControl7);
            this.groupControl_Baseinfo.Controls.Add(this.labelControl_blbt);
            this.groupControl_Baseinfo.Controls.Add(this.labelControl_blmc);
            this.groupControl_Baseinfo.Dock = System.Windows.Forms.DockStyle.Left;
            this.groupControl_Baseinfo.Location = new System.Drawing.Point(0, 0);
            this.groupControl_Baseinfo.Name = "groupControl_Baseinfo";
            this.groupControl_Baseinfo.Size = new System.Drawing.Size(300, 135);
            this.groupControl_Baseinfo.TabIndex = 14;
            this.groupControl_Baseinfo.Text = "基本设置";
            // 
            // checkEdit_xs
            // 
            this.checkEdit_xs.Location = new System.Drawing.Point(197, 91);
            this.checkEdit_xs.Name = "checkEdit_xs";
            this.checkEdit_xs.Properties.Caption = "是否显示";
            this.checkEdit_xs.Size = new System.Drawing.Size(79, 19);
            this.checkEdit_xs.TabIndex = 20;
            // 
            // checkEdit_FormTitle
            // 
            this.checkEdit_FormTitle.Location = new System.Drawing.Point(197, 64);
            this.checkEdit_FormTitle.Name = "checkEdit_FormTitle";
            this.checkEdit_FormTitle.Properties.Caption = "界面标题显示";
            this.checkEdit_FormTitle.Size = new System.Drawing.Size(97, 19);
            this.checkEdit_FormTitle.TabIndex = 19;
            // 
            // checkEdit_Menu
            // 
            this.checkEdit_Menu.Location = new System.Drawing.Point(197, 38);
            this.checkEdit_Menu.Name = "checkEdit_Menu";
            this.checkEdit_Menu.Properties.Caption = "菜单显示";
            this.checkEdit_Menu.Size = new System.Drawing.Size(69, 19);
            this.checkEdit_Menu.TabIndex = 18;
            // 
            // labelControl_DataType
            // 
            this.labelControl_DataType.Location = new System.Drawing.Point(12, 94);
            this.labelControl_DataType.Name = "labelControl_DataType";
            this.labelControl_DataType.Size = new System.Drawing.Size(52, 14);
            this.labelControl_DataType.TabIndex = 17;
            this.labelControl_DataType.Text = "数据类型:";
            // 
            // comboBoxEdit_DataType
            // 
            this.comboBoxEdit_DataType.EditValue = "CHAR";
            this.comboBoxEdit_DataType.Location = new System.Drawing.Point(76, 90);
            this.comboBoxEdit_DataType.Name = "comboBoxEdit_DataType";
            this.comboBoxEdit_DataType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEdit_DataType.Properties.Items.AddRange(new object[] {
            "CHAR",
            "NVARCHAR",
            "VARCHAR",
            "NUMBER",
            "LONG",
            "DATE",
            "BLOB",
            "CLOB",
            "CHAR",
            "BINARY_DOUBLE",
            "BINARY_FLOAT"});
            this.comboBoxEdit_DataType.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxEdit_DataType.Size = new System.Drawing.Size(110, 21);
            this.comboBoxEdit_DataType.TabIndex = 16;
            // 
            // textEdit_blbt
            // 
            this.textEdit_blbt.Location = new System.Drawing.Point(75, 62);
            this.textEdit_blbt.Name = "textEdit_blbt";
            this.textEdit_blbt.Size = new System.Drawing.Size(111, 21);
            this.textEdit_blbt.TabIndex = 15;
            // 
            // textEdit_blmc
            // 
            this.textEdit_blmc.Location = new System.Drawing.Point(75, 36);
            this.textEdit_blmc.Name = "textEdit_blmc";
            this.textEdit_blmc.Size = new System.Drawing.Size(112, 21);
            this.textEdit_blmc.TabIndex = 14;
            // 
            // labelControl7
            // 
            this.labelControl7.Location = new System.Drawing.Point(70, 62);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(0, 14);
            this.labelControl7.TabIndex = 13;
            // 
            // labelControl_blbt
            // 
            this.labelControl_blbt.Location = new System.Drawing.Point(0, 62);
            this.labelControl_blbt.Name = "labelControl_blbt";
            this.labelControl_blbt.Size = new System.Drawing.Size(64, 14);
            this.labelControl_blbt.TabIndex = 12;
            this.labelControl_blbt.Text = "变量名标题:";
            // 
            // labelControl_blmc
            // 
            this.labelControl_blmc.Location = new System.Drawing.Point(24, 36);
            this.labelControl_blmc.Name = "labelControl_blmc";
            this.labelControl_blmc.Size = new System.Drawing.Size(40, 14);
            this.labelControl_blmc.TabIndex = 10;
            this.labelControl_blmc.Text = "变量名:";
            // 
            // panelControl_Button
            // 
            this.panelControl_Button.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.panelControl_Button.Appearance.Options.UseBackColor = true;
            this.panelControl_Button.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl_Button.Controls.Add(this.simpleButton_Cancel);
            this.panelControl_Button.Controls.Add(this.simpleButton_Save);
            this.panelControl_Button.Controls.Add(this.simpleButton_Delete);
            this.panelControl_Button.Controls.Add(this.simpleButton_Add);
            this.panelControl_Button.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControl_Button.Location = new System.Drawing.Point(178, 481);
            this.panelControl_Button.Name = "panelControl_Button";
            this.panelControl_Button.Size = new System.Drawing.Size(704, 36);
            this.panelControl_Button.TabIndex = 2;
            // 
            // simpleButton_Cancel
            // 
            this.simpleButton_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.simpleButton_Cancel.Location = new System.Drawing.Point(626, 6);
            this.simpleButton_Cancel.Name = "simpleButton_Cancel";
            this.simpleButton_Cancel.Size = new System.Drawing.Size(75, 23);
            this.simpleButton_Cancel.TabIndex = 3;
            this.simpleButton_Cancel.Text = "关 闭";
            this.simpleButton_Cancel.Click += new System.EventHandler(this.simpleButton_Cancel_Click);
            // 
            // simpleButton_Save
            // 
            this.simpleButton_Save.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.simpleButton_Save.Location = new System.Drawing.Point(626, 6);
            this.simpleButton_Save.Name = "simpleButton_Save";
            this.simpleButton_Save.Size = new System.Drawing.Size(75, 23);
            this.simpleButton_Save.TabIndex = 2;
            this.simpleButton_Save.Text = "保 存";
            this.simpleButton_Save.Visible = false;
            this.simpleButton_Save.Click += new System.EventHandler(this.simpleButton_Save_Click);
            // 
            // simpleButton_Delete
            // 
            this.simpleButton_Delete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.simpleButton_Delete.Location = new System.Drawing.Point(545, 6);
            this.simpleButton_Delete.Name = "simpleButton_Delete";
            this.simpleButton_Delete.Size = new System.Drawing.Size(75, 23);
            this.simpleButton_Delete.TabIndex = 1;
            this.simpleButton_Delete.Text = "删 除";
            this.simpleButton_Delete.Click += new System.EventHandler(this.simpleButton_Delete_Click);
            // 
            // simpleButton_Add
            // 
            this.simpleButton_Add.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.simpleButton_Add.Location = new System.Drawing.Point(464, 6);
            this.simpleButton_Add.Name = "simpleButton_Add";
            this.simpleButton_Add.Size = new System.Drawing.Size(75, 23);
            this.simpleButton_Add.TabIndex = 0;
            this.simpleButton_Add.Text = "新 增";
            this.simpleButton_Add.Click += new System.EventHandler(this.simpleButton_Add_Click);
            // 
            // splitterControl1
            // 
            this.splitterControl1.Location = new System.Drawing.Point(172, 0);
            this.splitterControl1.Name = "splitterControl1";
            this.splitterControl1.Size = new System.Drawing.Size(6, 517);
            this.splitterControl1.TabIndex = 1;
            this.splitterControl1.TabStop = false;
            // 
            // treeList_SystemVariable
            // 
            this.treeList_SystemVariable.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.treeList_SystemVariable.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn_SystemInfo,
            this.treeListColumn_Appcode});
            this.treeList_SystemVariable.ContextMenuStrip = this.contextMenuStrip1;
            this.treeList_SystemVariable.Dock = System.Windows.Forms.DockStyle.Left;
            this.treeList_SystemVariable.Location = new System.Drawing.Point(0, 0);
            this.treeList_SystemVariable.Name = "treeList_SystemVariable";
            this.treeList_SystemVariable.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.treeList_SystemVariable.OptionsView.ShowHorzLines = false;
            this.treeList_SystemVariable.OptionsView.ShowIndicator = false;
            this.treeList_SystemVariable.OptionsView.ShowVertLines = false;
            this.treeList_SystemVariable.ShowButtonMode = DevExpress.XtraTreeList.ShowButtonModeEnum.ShowAlways;
            this.treeList_SystemVariable.Size = new System.Drawing.Size(172, 517);
            this.treeList_SystemVariable.TabIndex = 0;
            this.treeList_SystemVariable.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.treeList_SystemVariable_FocusedNodeChanged);
            // 
            // treeListColumn_SystemInfo
            // 
            this.treeListColumn_SystemInfo.Caption = "系统名称";
            this.treeListColumn_SystemInfo.FieldName = "SystemInfo";
            this.treeListColumn_SystemInfo.Name = "treeListColumn_SystemInfo";
            this.treeListColumn_SystemInfo.OptionsColumn.AllowEdit = false;
            this.treeListColumn_SystemInfo.OptionsColumn.AllowMove = false;
            this.treeListColumn_SystemInfo.OptionsColumn.ReadOnly = true;
            this.treeListColumn_SystemInfo.Visible = true;
            this.treeListColumn_SystemInfo.VisibleIndex = 0;
            // 
            // treeListColumn_Appcode
            // 
            this.treeListColumn_Appcode.Caption = "treeListColumn1";
            this.treeListColumn_Appcode.FieldName = "app_code";
            this.treeListColumn_Appcode.Name = "treeListColumn_Appcode";
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_Refresh});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(95, 26);
            // 
            // toolStripMenuItem_Refresh
            // 
            this.toolStripMenuItem_Refresh.Name = "toolStripMenuItem_Refresh";
            this.toolStripMenuItem_Refresh.Size = new System.Drawing.Size(94, 22);
            this.toolStripMenuItem_Refresh.Text = "刷新";
            this.toolStripMenuItem_Refresh.Click += new System.EventHandler(this.toolStripMenuItem_Refresh_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(882, 517);
            this.Controls.Add(this.panelControl_SystemVariable);
            this.ImeMode = System.Windows.Forms.ImeMode.On;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "系统变量";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl_SystemVariable)).EndInit();
            this.panelControl_SystemVariable.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl_GridControl)).EndInit();
            this.panelControl_GridControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl_SystemVariable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView_SystemVariableTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl_PublicVariable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView_PublicVariable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl_Setting)).EndInit();
            this.panelControl_Setting.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl_YHZ)).EndInit();
            this.groupControl_YHZ.ResumeLayout(false);
            this.groupControl_YHZ.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit_YHZ.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl_Variable)).EndInit();
            this.groupControl_Variable.ResumeLayout(false);
            this.groupControl_Variable.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit_VALUE.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit_QZBDS.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit_XSMS.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl_Default)).EndInit();
            this.groupControl_Default.ResumeLayout(false);
            this.groupControl_Default.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit_MRZ.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit_Type1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit_Type.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl_Baseinfo)).EndInit();
            this.groupControl_Baseinfo.ResumeLayout(false);
            this.groupControl_Baseinfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit_xs.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit_FormTitle.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit_Menu.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit_DataType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit_blbt.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit_blmc.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl_Button)).EndInit();
            this.panelControl_Button.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeList_SystemVariable)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        /// <summary>
        /// 为界面控件赋值
        /// </summary>
        private void ApplyGlobalUIResource()
        {
            // groupControl_YHZ
            groupControl_YHZ.Text = Global.GlobalResource.GetResourceValue(Global.GlobalCulture.CurrentCulture, "SystemVariable.MainForm", "groupControl_YHZ.Text");
            // labelControl8
            labelControl8.Text = Global.GlobalResource.GetResourceValue(Global.GlobalCulture.CurrentCulture, "SystemVariable.MainForm", "labelControl8.Text");
            // labelControl_yhmqc
            labelControl_yhmqc.Text = Global.GlobalResource.GetResourceValue(Global.GlobalCulture.CurrentCulture, "SystemVariable.MainForm", "labelControl_yhmqc.Text");
            // labelControl_YHZ
            labelControl_YHZ.Text = Global.GlobalResource.GetResourceValue(Global.GlobalCulture.CurrentCulture, "SystemVariable.MainForm", "labelControl_YHZ.Text");
            // groupControl_Variable
            groupControl_Variable.Text = Global.GlobalResource.GetResourceValue(Global.GlobalCulture.CurrentCulture, "SystemVariable.MainForm", "groupControl_Variable.Text");
            // labelControl4
            labelControl4.Text = Global.GlobalResource.GetResourceValue(Global.GlobalCulture.CurrentCulture, "SystemVariable.MainForm", "labelControl4.Text");
            // labelControl5
            labelControl5.Text = Global.GlobalResource.GetResourceValue(Global.GlobalCulture.CurrentCulture, "SystemVariable.MainForm", "labelControl5.Text");
            // labelControl6
            labelControl6.Text = Global.GlobalResource.GetResourceValue(Global.GlobalCulture.CurrentCulture, "SystemVariable.MainForm", "labelControl6.Text");
            // groupControl_Default
            groupControl_Default.Text = Global.GlobalResource.GetResourceValue(Global.GlobalCulture.CurrentCulture, "SystemVariable.MainForm", "groupControl_Default.Text");
            // labelControl3
            labelControl3.Text = Global.GlobalResource.GetResourceValue(Global.GlobalCulture.CurrentCulture, "SystemVariable.MainForm", "labelControl3.Text");
            // labelControl2
            labelControl2.Text = Global.GlobalResource.GetResourceValue(Global.GlobalCulture.CurrentCulture, "SystemVariable.MainForm", "labelControl2.Text");
            // labelControl1
            labelControl1.Text = Global.GlobalResource.GetResourceValue(Global.GlobalCulture.CurrentCulture, "SystemVariable.MainForm", "labelControl1.Text");
            // groupControl_Baseinfo
            groupControl_Baseinfo.Text = Global.GlobalResource.GetResourceValue(Global.GlobalCulture.CurrentCulture, "SystemVariable.MainForm", "groupControl_Baseinfo.Text");
            // checkEdit_xs
            checkEdit_xs.Properties.Caption = Global.GlobalResource.GetResourceValue(Global.GlobalCulture.CurrentCulture, "SystemVariable.MainForm", "checkEdit_xs.Properties.Caption");
            // checkEdit_FormTitle
            checkEdit_FormTitle.Properties.Caption = Global.GlobalResource.GetResourceValue(Global.GlobalCulture.CurrentCulture, "SystemVariable.MainForm", "checkEdit_FormTitle.Properties.Caption");
            // checkEdit_Menu
            checkEdit_Menu.Properties.Caption = Global.GlobalResource.GetResourceValue(Global.GlobalCulture.CurrentCulture, "SystemVariable.MainForm", "checkEdit_Menu.Properties.Caption");
            // labelControl_DataType
            labelControl_DataType.Text = Global.GlobalResource.GetResourceValue(Global.GlobalCulture.CurrentCulture, "SystemVariable.MainForm", "labelControl_DataType.Text");
            // labelControl_blbt
            labelControl_blbt.Text = Global.GlobalResource.GetResourceValue(Global.GlobalCulture.CurrentCulture, "SystemVariable.MainForm", "labelControl_blbt.Text");
            // labelControl_blmc
            labelControl_blmc.Text = Global.GlobalResource.GetResourceValue(Global.GlobalCulture.CurrentCulture, "SystemVariable.MainForm", "labelControl_blmc.Text");
            // simpleButton_Cancel
            simpleButton_Cancel.Text = Global.GlobalResource.GetResourceValue(Global.GlobalCulture.CurrentCulture, "SystemVariable.MainForm", "simpleButton_Cancel.Text");
            // simpleButton_Save
            simpleButton_Save.Text = Global.GlobalResource.GetResourceValue(Global.GlobalCulture.CurrentCulture, "SystemVariable.MainForm", "simpleButton_Save.Text");
            // simpleButton_Delete
            simpleButton_Delete.Text = Global.GlobalResource.GetResourceValue(Global.GlobalCulture.CurrentCulture, "SystemVariable.MainForm", "simpleButton_Delete.Text");
            // simpleButton_Add
            simpleButton_Add.Text = Global.GlobalResource.GetResourceValue(Global.GlobalCulture.CurrentCulture, "SystemVariable.MainForm", "simpleButton_Add.Text");
            // treeListColumn_SystemInfo
            treeListColumn_SystemInfo.Caption = Global.GlobalResource.GetResourceValue(Global.GlobalCulture.CurrentCulture, "SystemVariable.MainForm", "treeListColumn_SystemInfo.Caption");
            // treeListColumn_Appcode
            treeListColumn_Appcode.Caption = Global.GlobalResource.GetResourceValue(Global.GlobalCulture.CurrentCulture, "SystemVariable.MainForm", "treeListColumn_Appcode.Caption");
            // toolStripMenuItem_Refresh
            toolStripMenuItem_Refresh.Text = Global.GlobalResource.GetResourceValue(Global.GlobalCulture.CurrentCulture, "SystemVariable.MainForm", "toolStripMenuItem_Refresh.Text");
            // System.Windows.Forms.Form
            Text = Global.GlobalResource.GetResourceValue(Global.GlobalCulture.CurrentCulture, "SystemVariable.MainForm", "MainForm.Text");
        }
        /// <summary>
        /// 获得MainForm的实例
        /// </summary>
        /// <returns></returns>
        public static MainForm GetIntance()
        {
            // The first call runs the private constructor, which may contact the server; later
            // calls return the same form even after it has been hidden, because FormClosing
            // cancels every close.
            if (vMainForm == null)
            {
                vMainForm = new MainForm();
            }
            return vMainForm;
        }
        /// <summary>
        /// 创建系统当前登录用户的系统变量表
        /// </summary>
        public void SaveKm_E05(string xtid, string serverip, string serverid, string port, string yhzmc, string yhzbt,string _appcode)
        {
            // The literal "false" is passed as the eighth argument alongside the caller's server
            // and group data.
            SystemVariable.GetIntance().CreateKm_e05DataSource(xtid, serverip, serverid, port, yhzmc, yhzbt, "false", _appcode);
        }
        /// <summary>
        /// Adds a new variable to the focused application and moves focus to it.
        /// </summary>
        private void simpleButton_Add_Click(object sender, System.EventArgs e)
        {
            // The new variable name is a 32-character hex GUID ("N" format); the same string is
            // also passed as the row's guid.
            string blmc = Guid.NewGuid().ToString("N");
            // Only acts when an application node with a loaded table is focused; on other nodes
            // nothing is added.
            Setting_GridviewRowForm(this.gridControl_SystemVariable, this.treeList_SystemVariable, blmc);
            // Clearing focus first raises FocusedRowChanged with the current row as the previous
            // row, so its pending edits are written back before focus moves.
            gridView_SystemVariableTable.FocusedRowHandle = -1;
            System.Data.DataTable vDataTable = gridControl_SystemVariable.DataSource as System.Data.DataTable;
            // Only runs when the grid is bound to a DataTable; the requested handle is the row
            // count plus one, for example 6 for a 5-row table.
            if (vDataTable != null)
                gridView_SystemVariableTable.FocusedRowHandle = vDataTable.Rows.Count + 1;
        }
        /// <summary>
        /// Removes the focused variable both from SystemVariable's bookkeeping and from the grid
        /// view.
        /// </summary>
        private void simpleButton_Delete_Click(object sender, System.EventArgs e)
        {
            // Negative handles mean no data row is focused, so nothing is deleted.
            if (gridView_SystemVariableTable.FocusedRowHandle > -1)
            {
                // The DataRow is read before DeleteRow because afterwards the handle no longer
                // refers to it.
                DataRow vDataRow = gridView_SystemVariableTable.GetDataRow(gridView_SystemVariableTable.FocusedRowHandle);
                if (vDataRow != null)
                {
                    // The true flag is what distinguishes this removal call from the add and
                    // update paths, which pass false.
                    SystemVariable.GetIntance().AllSystemVariable_Opertion(vDataRow, true);
                }
                // The view row is deleted even when GetDataRow returned null, in which case no
                // SystemVariable call is made.
                gridView_SystemVariableTable.DeleteRow(gridView_SystemVariableTable.FocusedRowHandle);
            }
        }
        /// <summary>
        /// Also reached from FormClosing, since the button itself starts hidden.
        /// </summary>
        private void simpleButton_Save_Click(object sender, System.EventArgs e)
        {
            // Pushes the current value editor text into the focused row before saving, so a typed
            // but uncommitted value is not lost.
            comboBoxEdit_VALUE_SelectedValueChanged(sender, e);
            SystemVariable.GetIntance().SavePrivateTable();
        }
        /// <summary>
        /// Hide rather than Close keeps the singleton and its controls alive for later GetIntance
        /// callers.
        /// </summary>
        private void simpleButton_Cancel_Click(object sender, System.EventArgs e)
        {
            this.Save();
            this.Hide();
        }
        /// <summary>
        /// 类型默认值变更事件处理
        /// 设置数据来源内容的状态
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboBoxEdit_Type_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Every change empties the value box and makes it typeable again. Index 0 (一般默认值)
            // turns the expression box off, while indexes 1 to 3 empty and enable the expression
            // box and make the value box pick-only. Set_groupControl_Default_ControlEnabled later
            // turns the expression box off again regardless of the type chosen.
            if (sender != null && sender is ComboBoxEdit)
            {
                comboBoxEdit_MRZ.Properties.TextEditStyle = TextEditStyles.Standard;
                comboBoxEdit_MRZ.Text = "";
                comboBoxEdit_MRZ.Properties.Items.Clear();
                ComboBoxEdit combolistBox = sender as ComboBoxEdit;
                // Indexes follow the item order set in the designer; any other index, such as -1,
                // changes nothing beyond the reset above.
                switch (combolistBox.SelectedIndex)
                {
                    case 0:
                        comboBoxEdit_Type1.Enabled = false;
                        break;
                    case 1:
                    case 2:
                    case 3:
                        comboBoxEdit_Type1.Text = "";
                        comboBoxEdit_Type1.Properties.Items.Clear();
                        comboBoxEdit_Type1.Enabled = true;
                        comboBoxEdit_MRZ.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
                        break;
                }
            }
        }
        /// <summary>
        /// 显示模式变更事件处理
        /// 设置显示模式表达式信息
        /// 设置值信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboBoxEdit_XSMS_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Every change empties the value box's list and text and makes it typeable again
            // before the new mode is applied.
            if (sender != null && sender is ComboBoxEdit)
            {
                comboBoxEdit_VALUE.Properties.TextEditStyle = TextEditStyles.Standard;
                comboBoxEdit_VALUE.Text = "";
                comboBoxEdit_VALUE.Properties.Items.Clear();
                ComboBoxEdit combolistBox = sender as ComboBoxEdit;
                // Index 0 (一般手工录入) is free text, so the expression box is turned off; indexes 1 to
                // 3 build a list from the focused row's expression.
                switch (combolistBox.SelectedIndex)
                {
                    case 0:
                        comboBoxEdit_QZBDS.Enabled = false;
                        break;
                    case 1:
                    case 2:
                    case 3:
                        // The expression list is rebuilt with exactly one entry, the focused row's
                        // qzbds text, or an empty string when no row is focused.
                        comboBoxEdit_QZBDS.Text = "";
                        comboBoxEdit_QZBDS.Properties.Items.Clear();
                        comboBoxEdit_QZBDS.Properties.Items.AddRange(new object[] { GetQZBTS(gridView_SystemVariableTable) });
                        // Selecting that single entry changes the index, which raises
                        // comboBoxEdit_QZBDS_SelectedIndexChanged and fills the value list from
                        // the server.
                        comboBoxEdit_QZBDS.SelectedIndex = 0;
                        comboBoxEdit_QZBDS.Enabled = true;
                        // In list modes the value must be picked from the fetched list instead of
                        // typed.
                        comboBoxEdit_VALUE.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
                        break;
                }
            }
        }

        /// <summary>
        /// Rebuilds the tree from scratch. A "公用参数" root with a null Tag holds one child per row,
        /// each showing xtmc and app_code and carrying a TreeExpandsObject that wraps the row, and
        /// a "全局变量" root with an int Tag follows. FocusedNodeChanged chooses its branch from these
        /// Tag types.
        /// </summary>
        private void vSystemVariable_FillTreeEvent(System.Data.DataTable TreeListDataTable)
        {
            // BeginUpdate and EndUpdate bracket the rebuild so the tree repaints once, and
            // EndUpdate is outside the try so it always runs.
            this.treeList_SystemVariable.BeginUpdate();
            this.treeList_SystemVariable.Nodes.Clear();
            TreeListNode vTreeListNode;
            // The null Tag sends this root to the empty-grid branch of FocusedNodeChanged, while
            // the refresh menu recognises it by its display text.
            TreeListNode vfatherNode = treeList_SystemVariable.AppendNode(new object[] { "公用参数" }, -1);
            vfatherNode.Tag = null;
            // An exception while adding rows, such as a missing xtmc column, is swallowed; nodes
            // added before it remain and the global root is still appended.
            try
            {
                if (TreeListDataTable != null)
                {
                    foreach (DataRow vDataRow in TreeListDataTable.Rows)
                    {
                        TreeExpandsObject vTreeExpandsObject = new TreeExpandsObject();
                        vTreeExpandsObject.DataRow_KM_E05 = vDataRow;
                        // The node values follow the column order SystemInfo then app_code; the
                        // second column is not visible.
                        vTreeListNode = treeList_SystemVariable.AppendNode(new object[] { vDataRow["xtmc"].ToString(),vDataRow["app_code"].ToString() },vfatherNode);
                        vTreeListNode.Tag = vTreeExpandsObject;
                    }
                }
            }
            catch (Exception)
            {
            }
            // The value 100 is never read; only the fact that the Tag is an int matters to
            // FocusedNodeChanged.
            vfatherNode = treeList_SystemVariable.AppendNode(new object[] { "全局变量" }, -1);
            vfatherNode.Tag = 100;
            this.treeList_SystemVariable.EndUpdate();
        }

        /// <summary>
        /// 树结构选中节点变更事件处理
        /// 设置当前选中节点描述状态并且根据此加载内容
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeList_SystemVariable_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            
            // Loads whatever the newly focused node stands for into the grid and the editor panel.
            try
            {
                if (e != null && e.Node != null)
                {
                    // False clears the user labels and group combo as well, because the new node
                    // may belong to a different application.
                    ClearValue(false);
                    // The wait form is only shown when the window is visible, so background calls
                    // through the public accessors do not pop it up.
                    if (this.Visible)
                    {
                        this.Cursor = Cursors.WaitCursor;
                        // DoEvents lets the wait cursor and the wait form paint before the
                        // blocking server calls below.
                        Application.DoEvents();
                        vWaitForm.Show();
                        vWaitForm.SetWholeProgressInfo(Global.GlobalResource.GetResourceValue(Global.GlobalCulture.CurrentCulture, "SystemVariable.MainForm", "Message1"));
                    }
                    // Add and the group combo are re-enabled here because the global-variable
                    // branch switches them off.
                    simpleButton_Add.Enabled = true;
                    comboBoxEdit_YHZ.Enabled = true;
                    
                    // Application node: show its private variable grid and user-group settings.
                    if (e.Node.Tag is TreeExpandsObject)
                    {
                        comboBoxEdit_YHZ.Text = "";
                        comboBoxEdit_YHZ.Properties.Items.Clear();
                        this.gridControl_SystemVariable.Dock = DockStyle.Fill;
                        this.gridControl_PublicVariable.Visible = false;
                        this.gridControl_SystemVariable.Visible = true;
                        Userinfo vUserinfo;
                        // The user record is requested once per node and kept on the node; a
                        // failed lookup stores null, so the next selection asks the server again.
                        if ((e.Node.Tag as TreeExpandsObject).UserInfo == null)
                        {
                            vUserinfo = YHMArriable(e.Node, StaticAttrible.YHM);
                            (e.Node.Tag as TreeExpandsObject).UserInfo = vUserinfo;
                        }
                        else
                            vUserinfo = (e.Node.Tag as TreeExpandsObject).UserInfo;
                        // StaticAttrible.YHMQC is only updated on success, so after a failed
                        // lookup the previous full name stays in place.
                        if (vUserinfo != null)
                            StaticAttrible.YHMQC = vUserinfo.YHMQC;
                        //修改UI控件属性
                        SetControl_YHZ(vUserinfo, (e.Node.Tag as TreeExpandsObject).DataRow_KM_E05);
                        // Read after SetControl_YHZ, because SetYHZNameValue may replace the
                        // node's DataRow_KM_E05 with the row returned by Km_E05_UpdateDataRow.
                        DataRow vDataRow = (e.Node.Tag as TreeExpandsObject).DataRow_KM_E05;
                        string appcode = vDataRow["app_code"].ToString();
                        // The system table row for the app code carries the "loaded" flag that
                        // GetVariableTab sets.
                        DataRow vDataRow_SystemVariable = vSystemVariable.FindSystemTableRow(appcode);
                        if (vDataRow_SystemVariable != null)
                        {
                            // The flag is compared after trimming and upper-casing, so "true" and
                            // " TRUE " both count as loaded.
                            if (vDataRow_SystemVariable["loaded"].ToString().Trim().ToUpper() == "TRUE")
                            {
                                // On first use the table is located through SystemVariable and
                                // then cached on the node; later selections take it straight from
                                // the node.
                                if ((e.Node.Tag as TreeExpandsObject).DataTable_KM_A02 == null)
                                {
                                    DataTable table = vSystemVariable.FindSystemVaribleDataTable(appcode);
                                    (e.Node.Tag as TreeExpandsObject).DataTable_KM_A02 = table;
                                    gridControl_SystemVariable.DataSource = table;
                                }
                                else
                                {
                                    DataTable table = (e.Node.Tag as TreeExpandsObject).DataTable_KM_A02;
                                    gridControl_SystemVariable.DataSource = table;
                                }
                            }
                            // The server is asked when the app is not marked loaded or when no
                            // table could be bound; for example a "TRUE" flag whose table lookup
                            // returns null still triggers GetVariableTab.
                            if (vDataRow_SystemVariable["loaded"].ToString().Trim().ToUpper() != "TRUE" || gridControl_SystemVariable.DataSource == null)
                            {
                                GetVariableTab(vDataRow, e.Node.Tag as TreeExpandsObject);
                            }
                        }
                        
                        // Captions and formatters are applied after binding, because the grid's
                        // columns only exist once a table is bound.
                        ChangeCaption(gridView_SystemVariableTable);
                    }
                    else if (e.Node.Tag is int)
                    {
                        // Global-variable node: a read-only key/value grid of GetPublicProperty
                        // replaces the variable grid, and every editor, Add, Delete and the group
                        // combo are disabled.
                        this.gridControl_PublicVariable.Dock = DockStyle.Fill;
                        this.gridControl_PublicVariable.Visible = true;
                        this.gridControl_SystemVariable.Visible = false;
                        this.gridControl_PublicVariable.DataSource = GlobalPropertyVariable.GetIntance().GetPublicProperty();
                        ChangeCaptionPublicVariable(gridView_PublicVariable);
                        Set_groupControl_Baseinfo_Enabled(false);
                        Set_groupControl_Default_ControlEnabled(false);
                        Set_groupControl_Variable_Enabled(false);
                        simpleButton_Add.Enabled = false;
                        simpleButton_Delete.Enabled = false;
                        comboBoxEdit_YHZ.Enabled = false;
                    }
                    else
                    {
                        // Any other node, such as the "公用参数" root, shows an empty variable grid.
                        this.gridControl_SystemVariable.Dock = DockStyle.Fill;
                        this.gridControl_PublicVariable.Visible = false;
                        this.gridControl_SystemVariable.Visible = true;
                        this.gridControl_SystemVariable.DataSource = null;
                    }
                }
            }
            catch (System.Exception)
            {
            }
            finally
            {
                // The finally block saves, hides the wait form and restores the cursor on every
                // path, including after a swallowed exception or when the wait form was never
                // shown.
                Save();
                vWaitForm.Hide();
                this.Cursor = Cursors.Default;
                Application.DoEvents();
            }
        }
        /// <summary>
        /// 创建不解析外部实体的XML读取器
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        private static XmlReader CreateXmlReader(string xml)
        {
            // A null XmlResolver means DTDs or external entities named in the server text are not
            // fetched while the DataSet reads it.
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.XmlResolver = null;
            return XmlReader.Create(new StringReader(xml), settings);
        }
        /// <summary>
        /// 从服务器获取相关系统的变量列表、业务类参数信息等，转换成对应的DataSet型
        /// </summary>
        /// <param name="vDataRow"></param>
        /// <param name="mytree"></param>
        private void GetVariableTab(DataRow vDataRow, TreeExpandsObject mytree)
        {
            // All connection data comes from the application's KM_E05 row; TYRZ_APP_CODE is what
            // is sent to the server, while app_code keys the local tables.
            string appcode = vDataRow["app_code"].ToString();
            string ipaddress = vDataRow["FWQDZ"].ToString();
            string fwid = vDataRow["FWID"].ToString();
            string port = vDataRow["PORT"].ToString();
            string tyrzappcode=vDataRow["TYRZ_APP_CODE"].ToString();
            int xt_id;
            // An unparsable XT_ID leaves xt_id at 0, and that 0 is still sent to the server and
            // used to build the table.
            int.TryParse(vDataRow["XT_ID"].ToString(), out xt_id);
            //从服务器获取系统变量定义数据
            string returnvalue = DataCommunication.GetInstance().GetSystemSetting(ipaddress, fwid, port, xt_id,tyrzappcode);
            // A reply counts as data only when it is non-blank and contains no "ERROR" in any
            // letter case anywhere in the text.
            if ((returnvalue != null) && (returnvalue.Trim() != "") && (returnvalue.ToUpper().IndexOf("ERROR") < 0))
            {
                try
                {
                    // The shared SystemVariableDataSet on the singleton is replaced, then
                    // CreateOrSetting_SystemVariableTable builds this app's table from it, and
                    // that table is both bound and cached on the node.
                    SystemVariable.GetIntance().SystemVariableDataSet = new DataSet();
                    SystemVariable.GetIntance().SystemVariableDataSet.ReadXml(CreateXmlReader(returnvalue));
                    DataTable vDataTable_KM_A02 = SystemVariable.GetIntance().CreateOrSetting_SystemVariableTable(SystemVariable.GetIntance().SystemVariableDataSet, xt_id.ToString(), appcode);
                    this.gridControl_SystemVariable.DataSource = vDataTable_KM_A02;
                    mytree.DataTable_KM_A02 = vDataTable_KM_A02;
                }
                catch (Exception vE)
                {
                    // If the reply cannot be parsed, an empty DataSet is used instead, so the grid
                    // and node still receive a table, and the error is shown after Message2.
                    SystemVariable.GetIntance().SystemVariableDataSet = new DataSet();
                    DataTable vDataTable_KM_A02 = SystemVariable.GetIntance().CreateOrSetting_SystemVariableTable(SystemVariable.GetIntance().SystemVariableDataSet, xt_id.ToString(), appcode);
                    this.gridControl_SystemVariable.DataSource = vDataTable_KM_A02;
                    mytree.DataTable_KM_A02 = vDataTable_KM_A02;
                    XtraMessageBox.Show(Global.GlobalResource.GetResourceValue(Global.GlobalCulture.CurrentCulture, "SystemVariable.MainForm", "Message2") + vE.Message);
                }
            }
            else
            {
                // A blank or error reply also yields a table built from an empty DataSet.
                SystemVariable.GetIntance().SystemVariableDataSet = new DataSet();
                DataTable vDataTable_KM_A02 = SystemVariable.GetIntance().CreateOrSetting_SystemVariableTable(SystemVariable.GetIntance().SystemVariableDataSet, xt_id.ToString(), appcode);
                this.gridControl_SystemVariable.DataSource = vDataTable_KM_A02;
                mytree.DataTable_KM_A02 = vDataTable_KM_A02;
                // Only a non-blank reply, which here means one containing ERROR, is shown to the
                // user; a null or blank reply fails silently.
                if ((returnvalue != null) && (returnvalue.Trim() != ""))
                {
                   XtraMessageBox.Show(Global.GlobalResource.GetResourceValue(Global.GlobalCulture.CurrentCulture, "SystemVariable.MainForm", "Message3") + returnvalue);
                }
            }

            // 标记当前系统的系统变量已加载
            SystemVariable.GetIntance().Km_E05_UpdateDataRow(appcode, "TRUE");
        }
        /// <summary>
        /// 改变表头显示名称
        /// </summary>
        /// <param name="vGridView"></param>
        private void ChangeCaptionPublicVariable(GridView vGridView)
        {
            // Missing columns are skipped; both columns become read-only because global values are
            // shown but not edited here.
            if (vGridView != null)
            {
                if (vGridView.Columns["key"] != null)
                {
                    vGridView.Columns["key"].Caption =Global.GlobalResource.GetResourceValue(Global.GlobalCulture.CurrentCulture, "SystemVariable.MainForm", "Message4");
                    vGridView.Columns["key"].OptionsColumn.ReadOnly = true;
                }
                if (vGridView.Columns["value"] != null)
                {
                    vGridView.Columns["value"].Caption = Global.GlobalResource.GetResourceValue(Global.GlobalCulture.CurrentCulture, "SystemVariable.MainForm", "Message5");
                    vGridView.Columns["value"].OptionsColumn.ReadOnly = true;
                }
            }
        }
        /// <summary>
        /// 改变表头显示名称
        /// </summary>
        /// <param name="vGridView"></param>
        private void ChangeCaption(GridView vGridView)
        {
            // Fresh repository items are created on every call, each with its own display
            // formatter attached.
            if (vGridView != null)
            {
                // 是否显示
                RepositoryItemTextEdit repositoryItemTextEdit_sfxs = new RepositoryItemTextEdit();
                repositoryItemTextEdit_sfxs.FormatEditValue += new ConvertEditValueEventHandler(repositoryItemTextEdit_sfxs_FormatEditValue);
                // 变量类型
                RepositoryItemTextEdit repositoryItemTextEdit_lx = new RepositoryItemTextEdit();
                repositoryItemTextEdit_lx.FormatEditValue += new ConvertEditValueEventHandler(repositoryItemTextEdit_lx_FormatEditValue);
                // 显示模式
                RepositoryItemTextEdit repositoryItemTextEdit_xsms = new RepositoryItemTextEdit();
                repositoryItemTextEdit_xsms.FormatEditValue += new ConvertEditValueEventHandler(repositoryItemTextEdit_xsms_FormatEditValue);
                
                // Every visible column is read-only in the grid, so edits go only through the
                // panel controls below it.
                if (vGridView.Columns["blmc"] != null)
                {
                    vGridView.Columns["blmc"].Caption = Global.GlobalResource.GetResourceValue(Global.GlobalCulture.CurrentCulture, "SystemVariable.MainForm", "Message6");
                    vGridView.Columns["blmc"].OptionsColumn.ReadOnly = true;
                }
                if (vGridView.Columns["blbt"] != null)
                {
                    vGridView.Columns["blbt"].Caption = Global.GlobalResource.GetResourceValue(Global.GlobalCulture.CurrentCulture, "SystemVariable.MainForm", "Message7");
                    vGridView.Columns["blbt"].OptionsColumn.ReadOnly = true;
                }
                // sfxs, cdbt and jmbtxs share the yes/no formatter, since all three hold "0" or
                // "1".
                if (vGridView.Columns["sfxs"] != null)
                {
                    vGridView.Columns["sfxs"].Caption = Global.GlobalResource.GetResourceValue(Global.GlobalCulture.CurrentCulture, "SystemVariable.MainForm", "Message8");
                    vGridView.Columns["sfxs"].ColumnEdit = repositoryItemTextEdit_sfxs;
                    vGridView.Columns["sfxs"].OptionsColumn.ReadOnly = true;
                }
                if (vGridView.Columns["lx"] != null)
                {
                    vGridView.Columns["lx"].Caption = Global.GlobalResource.GetResourceValue(Global.GlobalCulture.CurrentCulture, "SystemVariable.MainForm", "Message9");
                    vGridView.Columns["lx"].ColumnEdit = repositoryItemTextEdit_lx;
                    vGridView.Columns["lx"].OptionsColumn.ReadOnly = true;
                }
                if (vGridView.Columns["sjlx"] != null)
                {
                    vGridView.Columns["sjlx"].Caption = Global.GlobalResource.GetResourceValue(Global.GlobalCulture.CurrentCulture, "SystemVariable.MainForm", "Message10");
                    vGridView.Columns["sjlx"].OptionsColumn.ReadOnly = true;
                }
                if (vGridView.Columns["mrz"] != null)
                {
                    vGridView.Columns["mrz"].Caption = Global.GlobalResource.GetResourceValue(Global.GlobalCulture.CurrentCulture, "SystemVariable.MainForm", "Message11");
                    vGridView.Columns["mrz"].OptionsColumn.ReadOnly = true;
                }
                if (vGridView.Columns["cdbt"] != null)
                {
                    vGridView.Columns["cdbt"].Caption = Global.GlobalResource.GetResourceValue(Global.GlobalCulture.CurrentCulture, "SystemVariable.MainForm", "Message12");
                    vGridView.Columns["cdbt"].ColumnEdit = repositoryItemTextEdit_sfxs;
                    vGridView.Columns["cdbt"].OptionsColumn.ReadOnly = true;
                }
                if (vGridView.Columns["jmbtxs"] != null)
                {
                    vGridView.Columns["jmbtxs"].Caption = Global.GlobalResource.GetResourceValue(Global.GlobalCulture.CurrentCulture, "SystemVariable.MainForm", "Message13");
                    vGridView.Columns["jmbtxs"].ColumnEdit = repositoryItemTextEdit_sfxs;
                    vGridView.Columns["jmbtxs"].OptionsColumn.ReadOnly = true;
                }
                if (vGridView.Columns["xsms"] != null)
                {
                    vGridView.Columns["xsms"].Caption = Global.GlobalResource.GetResourceValue(Global.GlobalCulture.CurrentCulture, "SystemVariable.MainForm", "Message14");
                    vGridView.Columns["xsms"].ColumnEdit = repositoryItemTextEdit_xsms;
                    vGridView.Columns["xsms"].OptionsColumn.ReadOnly = true;
                }
                // qzbds, iniparm, xt_id, app_code and guid are hidden but stay in the rows;
                // GetQZBTS, GetValue and the update calls still read them.
                if (vGridView.Columns["qzbds"] != null)
                {
                    vGridView.Columns["qzbds"].Caption = Global.GlobalResource.GetResourceValue(Global.GlobalCulture.CurrentCulture, "SystemVariable.MainForm", "Message15");
                    vGridView.Columns["qzbds"].Visible = false;
                }
                if (vGridView.Columns["iniparm"] != null)
                {
                    vGridView.Columns["iniparm"].Caption = Global.GlobalResource.GetResourceValue(Global.GlobalCulture.CurrentCulture, "SystemVariable.MainForm", "Message16");
                    vGridView.Columns["iniparm"].Visible = false;
                }
                if (vGridView.Columns["xt_id"] != null)
                {
                    vGridView.Columns["xt_id"].Caption = Global.GlobalResource.GetResourceValue(Global.GlobalCulture.CurrentCulture, "SystemVariable.MainForm", "Message17");
                    vGridView.Columns["xt_id"].Visible = false;
                }
                if (vGridView.Columns["app_code"] != null)
                {
                    vGridView.Columns["app_code"].Caption = Global.GlobalResource.GetResourceValue(Global.GlobalCulture.CurrentCulture, "SystemVariable.MainForm", "Message18");
                    vGridView.Columns["app_code"].Visible = false;
                }
                if (vGridView.Columns["guid"] != null)
                {
                    vGridView.Columns["guid"].Caption = Global.GlobalResource.GetResourceValue(Global.GlobalCulture.CurrentCulture, "SystemVariable.MainForm", "Message19");
                    vGridView.Columns["guid"].Visible = false;
                }
                if (vGridView.Columns["value"] != null)
                {
                    vGridView.Columns["value"].Caption = Global.GlobalResource.GetResourceValue(Global.GlobalCulture.CurrentCulture, "SystemVariable.MainForm", "Message20");
                    vGridView.Columns["value"].OptionsColumn.ReadOnly = true;
                }
            }
        }
        
        /// <summary>
        /// Changes only the displayed text: trimmed "0" shows 否 and "1" shows 是; any other value,
        /// such as "2" or an empty string, is shown unchanged.
        /// </summary>
        private void repositoryItemTextEdit_sfxs_FormatEditValue(object sender, DevExpress.XtraEditors.Controls.ConvertEditValueEventArgs e)
        {
            if (e.Value != null)
            {
                switch (e.Value.ToString().Trim())
                {
                    case "0":
                        e.Value="否";
                        break;
                    case "1":
                        e.Value ="是";
                        break;
                }
            }
        }
        /// <summary>
        /// Codes 0 to 3 match the item order of comboBoxEdit_XSMS; other values are displayed as
        /// stored.
        /// </summary>
        private void repositoryItemTextEdit_xsms_FormatEditValue(object sender, DevExpress.XtraEditors.Controls.ConvertEditValueEventArgs e)
        {
            if (e.Value != null)
            {
                switch (e.Value.ToString().Trim())
                {
                    case "0":
                        e.Value="一般手工录入";
                        break;
                    case "1":
                        e.Value="下拉框";
                        break;
                    case "2":
                        e.Value="参照表下拉框";
                        break;
                    case "3":
                        e.Value="下拉树";
                        break;
                }
            }
        }
        /// <summary>
        /// The lx code 1 (公用) is the same value FindOnlyBrowser treats as read-only.
        /// </summary>
        private void repositoryItemTextEdit_lx_FormatEditValue(object sender, DevExpress.XtraEditors.Controls.ConvertEditValueEventArgs e)
        {
            if (e.Value != null)
            {
                switch (e.Value.ToString().Trim())
                {
                    case "0":
                        e.Value = "私用";
                        break;
                    case "1":
                        e.Value = "公用";
                        break;
                }
            }
        }
        /// <summary>
        /// 表格选中行变更事件处理
        /// 在gridView_SystemVariableTable控件上触发
        /// 设置基本信息类控件的值用以操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridView_SystemVariableTable_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            // Works in two phases: first the row losing focus gets the panel's current values
            // written back, then the row gaining focus is loaded into the panel.
            if (sender != null && sender is DevExpress.XtraGrid.Views.Grid.GridView)
            {
                GridView vGridView = sender as GridView;
                // Public rows (lx 1) only have their value written via SetValue, while private
                // rows get the base fields written via SetBaseInfo.
                if (e != null && e.PrevFocusedRowHandle > -1)
                {
                    //保存上一次设置
                    DataRow vDataRow = vGridView.GetDataRow(e.PrevFocusedRowHandle);
                    if (vDataRow != null)
                    {
                        if (FindOnlyBrowser(vDataRow) == false)
                            SetBaseInfo(vDataRow, treeList_SystemVariable, gridControl_SystemVariable);
                        else
                            SetValue(vDataRow, treeList_SystemVariable, gridControl_SystemVariable, comboBoxEdit_VALUE.Text.Trim());
                    }
                }
                // Load phase for the newly focused row.
                if (e != null && e.FocusedRowHandle > -1)
                {
                    DataRow vDataRow = vGridView.GetDataRow(e.FocusedRowHandle);
                    // The default-value box is emptied first, so a null row leaves no value from
                    // the previous row.
                    comboBoxEdit_MRZ.Text = "";
                    comboBoxEdit_MRZ.Properties.Items.Clear();
                    if (vDataRow != null)
                    {
                        GetBaseinfo(vDataRow);
                        // FindOnlyBrowser also resets the enabled state of all three groups as a
                        // side effect; the explicit calls then set Delete to match.
                        if (FindOnlyBrowser(vDataRow) == true)
                        {
                            Set_groupControl_Baseinfo_Enabled(false);
                            simpleButton_Delete.Enabled = false;
                        }
                        else
                        {
                            Set_groupControl_Baseinfo_Enabled(true);
                            simpleButton_Delete.Enabled = true;
                        }
                        comboBoxEdit_MRZ.Text = vDataRow["mrz"].ToString();

                        // A DBNull cell yields empty text, which TryParse rejects, leaving 0; for
                        // example "2" selects 参照表下拉框, while "7" falls to manual entry.
                        int xsms = 0;
                        if (vDataRow["xsms"] != null)
                            int.TryParse(vDataRow["xsms"].ToString(), out xsms);
                        // Forcing index 0 first means selecting 1 to 3 below is always an index
                        // change, so the XSMS handler runs for this row even when the previous row
                        // had the same mode.
                        comboBoxEdit_XSMS.SelectedIndex = 0;
                        switch (xsms)
                        {
                            case 1:
                                comboBoxEdit_XSMS.SelectedIndex = 1;
                                break;
                            case 2:
                                comboBoxEdit_XSMS.SelectedIndex = 2;
                                break;
                            case 3:
                                comboBoxEdit_XSMS.SelectedIndex = 3;
                                break;
                            default:
                                comboBoxEdit_XSMS.SelectedIndex = 0;
                                // In manual mode the handler has just emptied the value box, so
                                // the row's stored value is copied in afterwards.
                                comboBoxEdit_VALUE.Text = vDataRow["value"].ToString();
                                break;
                        }
                    }
                    else
                    {
                        comboBoxEdit_XSMS.SelectedIndex = 0;
                    }
                    
                }
            }
        }
        /// <summary>
        /// 为当前选中系统新增一行系统变量
        /// </summary>
        /// <param name="GridControl"></param>
        /// <param name="vTreeList"></param>
        /// <param name="blmc"></param>
        private void Setting_GridviewRowForm(GridControl GridControl, DevExpress.XtraTreeList.TreeList vTreeList,string blmc)
        {
            // Does nothing unless an application node with both its KM_E05 row and a variable
            // table is focused.
            if (GridControl != null && vTreeList != null && vTreeList.FocusedNode != null && vTreeList.FocusedNode.Tag is TreeExpandsObject)
            {
                DataRow vRow = (vTreeList.FocusedNode.Tag as TreeExpandsObject).DataRow_KM_E05;
                DataTable vTable = (vTreeList.FocusedNode.Tag as TreeExpandsObject).DataTable_KM_A02;
                if (vRow != null && vTable != null)
                {
                    // The fourth argument sits where createValue passes its public flag; "0" here
                    // makes the new row private and therefore editable. The type is VARCHAR, the
                    // value is empty, and xt_id and app_code come from the application row.
                    DataRow vDataRow = SystemVariable.GetIntance().SystemVariable_AddRow(vTable, blmc, "变量标题", "1", "0", "VARCHAR", "", "1", "1", "0", "", "", vRow["xt_id"].ToString(), vRow["app_code"].ToString(), blmc, "");
                    // The grid is rebound to the node's table so the added row becomes visible.
                    GridControl.DataSource = (vTreeList.FocusedNode.Tag as TreeExpandsObject).DataTable_KM_A02;
                    // The false flag is the same one used after updates; only Delete passes true.
                    SystemVariable.GetIntance().AllSystemVariable_Opertion(vDataRow, false);
                }
            }
        }
        /// <summary>
        /// 控制当前基本信息类控件的值
        /// </summary>
        /// <param name="vDataRow"></param>
        private void GetBaseinfo(DataRow vDataRow)
        {
            // Copies a row into the base editors. Any flag other than trimmed "0" checks its box,
            // so an empty cdbt cell shows as checked.
            if (vDataRow != null)
            {
                this.comboBoxEdit_DataType.Text = vDataRow["sjlx"].ToString();
                this.textEdit_blmc.Text = vDataRow["blmc"].ToString();
                this.textEdit_blbt.Text = vDataRow["blbt"].ToString();
                if (vDataRow["cdbt"].ToString().Trim() != "0")
                {
                    this.checkEdit_Menu.Checked = true;
                }
                else
                {
                    this.checkEdit_Menu.Checked = false;
                }
                if (vDataRow["jmbtxs"].ToString().Trim() != "0")
                {
                    this.checkEdit_FormTitle.Checked = true;
                }
                else
                {
                    this.checkEdit_FormTitle.Checked = false;
                }
                if (vDataRow["sfxs"].ToString().Trim() != "0")
                {
                    this.checkEdit_xs.Checked = true;
                }
                else
                {
                    this.checkEdit_xs.Checked = false;
                }
            }
        }
        /// <summary>
        /// 修改表格控件选中行数据项值
        /// </summary>
        /// <param name="dataRow"></param>
        /// <param name="treeList"></param>
        /// <param name="vGridControl"></param>
        private void SetBaseInfo(DataRow dataRow, DevExpress.XtraTreeList.TreeList treeList, GridControl vGridControl)
        {
            // Reads the base editors back into the row identified by its guid; does nothing
            // without a focused application node that has a table.
            if (treeList != null && treeList.FocusedNode != null && treeList.FocusedNode.Tag is TreeExpandsObject && (treeList.FocusedNode.Tag as TreeExpandsObject).DataTable_KM_A02 != null && dataRow != null)
            {
                // Checkboxes become "1" or "0", so a cell that was empty and displayed as checked
                // is written back as "1".
                string vCheckEdit_Menu = "0" ;
                if (this.checkEdit_Menu.Checked == true)
                {
                    vCheckEdit_Menu = "1" ;
                }
                string vCheckEdit_FormTitle = "0" ;
                if (this.checkEdit_FormTitle.Checked == true)
                {
                    vCheckEdit_FormTitle = "1" ;
                }
                string vCheckEdit_xs="0" ;
                if (this.checkEdit_xs.Checked == true)
                {
                    vCheckEdit_xs = "1" ;
                }

                // Arguments are passed in the order name, title, data type, shown, menu, form
                // title, which differs from the order of the checkbox locals above.
                DataRow vDataRow = SystemVariable.GetIntance().SystemVariable_UpdateRow((treeList.FocusedNode.Tag as TreeExpandsObject).DataTable_KM_A02, dataRow["guid"].ToString(), this.textEdit_blmc.Text, this.textEdit_blbt.Text, this.comboBoxEdit_DataType.Text, vCheckEdit_xs, vCheckEdit_Menu, vCheckEdit_FormTitle);
                vGridControl.DataSource = (treeList.FocusedNode.Tag as TreeExpandsObject).DataTable_KM_A02;
                SystemVariable.GetIntance().AllSystemVariable_Opertion(vDataRow, false);
            }
        }
        /// <summary>
        /// 修改表格控件选中行数据项值
        /// </summary>
        /// <param name="dataRow"></param>
        /// <param name="treeList"></param>
        /// <param name="vGridControl"></param>
        /// <param name="value"></param>
        private void SetValue(DataRow dataRow, DevExpress.XtraTreeList.TreeList treeList, GridControl vGridControl, string value)
        {
            //修改表格控件选中行数据项值
            if (treeList != null && treeList.FocusedNode != null && treeList.FocusedNode.Tag is TreeExpandsObject && (treeList.FocusedNode.Tag as TreeExpandsObject).DataTable_KM_A02 != null && dataRow != null)
            {
                // Public rows are matched by blmc, xt_id and app_code, and only their value is
                // changed.
                DataRow vDataRow = SystemVariable.GetIntance().SystemVariable_UpdateRow((treeList.FocusedNode.Tag as TreeExpandsObject).DataTable_KM_A02, dataRow["blmc"].ToString(), dataRow["xt_id"].ToString(), dataRow["app_code"].ToString(), value);
                vGridControl.DataSource = (treeList.FocusedNode.Tag as TreeExpandsObject).DataTable_KM_A02;
                SystemVariable.GetIntance().AllSystemVariable_Opertion(vDataRow, false);
            }
        }
        /// <summary>
        /// 根据当前的系统变量的名称获取系统变量的值
        /// </summary>
        /// <param name="Name"></param>
        /// <returns></returns>
        public string getValueByName(string Name,string XTID,string appcode)
        {
            // Returns empty text while disabled; otherwise the "value" column of the row found by
            // system ID, name and app code.
            string temp="";
            if (vIsEnabled == true)
            {
                temp = SystemVariable.GetIntance().GetFindString(XTID, Name, "value", appcode);
            }
            return temp;
        }
        /// <summary>
        /// 从服务器根据条件获取具体的系统变量的值信息
        /// </summary>
        /// <param name="Name"></param>
        /// <param name="xtid"></param>
        /// <param name="serverip"></param>
        /// <param name="serverid"></param>
        /// <param name="port"></param>
        /// <returns></returns>
        public string getValueByName(string Name, string xtid, string serverip, string serverid, string port,string appcode)
        {
            // Lookup order: GetValueByName first, and any non-null result is returned even if
            // empty. Next comes getValueByName, and if that also yields null, the special names
            // YHZMC, YHZBT and ALLYHZMC (trimmed, any case) fall back to the user-group lookups.
            // While disabled the result is empty text, and any exception gives null; a null Name,
            // for example, throws at Trim once the first two lookups return null.
            try
            {
                if (vIsEnabled == true)
                {
                    string temp = SystemVariable.GetIntance().GetValueByName(Name, xtid, serverip, serverid, port, "value",appcode);
                    if (temp != null)
                        return temp;
                    temp = SystemVariable.GetIntance().getValueByName(Name, xtid, serverip, serverid, port, "value", appcode);
                    if (temp == null && Name.Trim().ToUpper() == "YHZMC")
                    {
                        temp = getYHZName(xtid,serverip, serverid, port,appcode);
                    }
                    if (temp == null && Name.Trim().ToUpper() == "YHZBT")
                    {
                        // YHZBT first resolves the group name and then asks for that group's
                        // title, so a name such as "yhzbt " triggers both calls.
                        string tem = getYHZName(xtid, serverip, serverid, port,appcode);
                        temp = getYHZBT(xtid,serverip, serverid, port,tem,appcode);
                    }
                    if (temp == null && Name.Trim().ToUpper() == "ALLYHZMC")
                    {
                        temp = getAllYHZName(xtid,serverip,serverid,port, appcode);
                    }
                    return temp;
                }
                return "";
            }
            catch (System.Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// 根据当前的系统变量的名称获取该系统变量的数据类型
        /// </summary>
        /// <param name="Name"></param>
        /// <returns></returns>
        public string getValueDataType(string Name,string XTID,string appcode)
        {
            // Same lookup as getValueByName, but reads the data-type column sjlx.
            if (vIsEnabled == true)
            {
                return SystemVariable.GetIntance().GetFindString(XTID, Name, "sjlx", appcode);
            }
            return "";
        }
        /// <summary>
        /// 根据当前的系统变量的名称xtid 以及服务信息获取该系统变量的数据类型
        /// </summary>
        /// <param name="Name"></param>
        /// <returns></returns>
        public string getValueDataType(string Name, string xtid, string serverip, string serverid, string port,string appcode)
        {
            // Unlike getValueByName, a blank first result also triggers the second lookup;
            // exceptions and the disabled state both give empty text.
            if (vIsEnabled == true)
            {
              try
              {
                  string temp= SystemVariable.GetIntance().GetValueByName(Name, xtid, serverip, serverid, port, "sjlx",appcode);
                  if(temp==null||temp.Trim()=="")
                      temp= SystemVariable.GetIntance().getValueByName(Name, xtid, serverip, serverid, port, "sjlx", appcode);
                  return temp;
              }
              catch (System.Exception)
              {
              }
            }
            return "";
        }
        /// <summary>
        /// 根据系统变量的名称设置相应值信息 
        /// </summary>
        /// <param name="Name"></param>
        /// <param name="Value"></param>
        public void setValueByName(string Name, string Value, string XTID,string appcode)
        {
            // While disabled the write is silently ignored.
            if (vIsEnabled == true)
            {
                SystemVariable.GetIntance().SetFindString(XTID, Name, "value", Value, appcode);
            }
        }
        /// <summary>
        /// 根据系统变量的名称设置相应值信息 
        /// </summary>
        /// <param name="Name"></param>
        /// <param name="Value"></param>
        public void setValueByName(string Name, string Value, string xtid, string serverip, string serverid, string port,string appcode)
        {
            // Forwards the write with the server coordinates; ignored while disabled.
            if (vIsEnabled == true)
            {
                SystemVariable.GetIntance().SetValueByName(Name, xtid, serverip, serverid, port, Value,appcode);
            }
        }
        /// <summary>
        /// 根据系统变量的名称,数据类型,默认值,表达式是否是公用变量,xtid   创建变量值
        /// </summary>
        /// <param name="Name"></param>
        /// <param name="DataType"></param>
        /// <param name="Value"></param>
        /// <param name="Expression"></param>
        /// <param name="isPublicValue"></param>
        /// <returns></returns>
        public bool createValue(string XTID,string Name, string DataType, string Value, string Expression, bool isPublicValue,string appcode)
        {
            // Returns true only when enabled, when the shared DataSet has a "SystemVariable"
            // table, and when no row exists yet for this system ID, name and app code; a duplicate
            // name returns false and changes nothing.
            if (vIsEnabled == false)
            {
                return false;
            }
            if (SystemVariable.GetIntance().SystemVariableDataSet != null && SystemVariable.GetIntance().SystemVariableDataSet.Tables.Contains("SystemVariable"))
            {
                string ispublic="0";
                if(isPublicValue)
                {
                ispublic="1";
                }
                DataRow dataRow = SystemVariable.GetIntance().FindRow(XTID, Name,appcode);
                if(dataRow==null)
                {
                // The new row gets an empty title, the caller's type, value and expression, and a
                // fresh hex GUID as its guid.
                SystemVariable.GetIntance().AllSystemVariable_Opertion(SystemVariable.GetIntance().SystemVariable_AddRow(SystemVariable.GetIntance().SystemVariableDataSet.Tables["SystemVariable"], Name, "", "1" ,ispublic, DataType, Value, "", "", "0", Expression, "", XTID,appcode, Guid.NewGuid().ToString("N"),""), false);
                return true;
                 }
                else
                {
                    return false;
                }
            }

            return false;
        }
        /// <summary>
        /// 初始化系统变量信息参数
        /// </summary>
        /// <param name="initXML"></param>
        public void Initialize(string initXML)
        {
        }
        public string getPrivateValues()
        {
            return "";
        }
        public void setPrivateValues(string XMLStr)
        {
        }

        public string getFormTitle()
        {
            return null;
        }
        /// <summary>
        /// 根据服务器信息 获取系统相应的变量
        /// </summary>
        /// <param name="xtid"></param>
        /// <param name="serverip"></param>
        /// <param name="serverid"></param>
        /// <param name="port"></param>
        /// <returns></returns>
        public List<SKeyValuePair> getSystemVariable(string xtid, string serverip, string serverid, string port,string appcode)
        {
            // Returns null while disabled.
            if (vIsEnabled == false)
            {
                return null;
            }
            List<SKeyValuePair> temp = null;
            // int.Parse is not guarded here, so a null or non-numeric xtid throws out of this
            // method.
            if (SystemVariable.GetIntance().IsLoaded(serverip, serverid, port, int.Parse(xtid), appcode))
            {
                temp = SystemVariable.GetIntance().AddvPublicVarToSJYParamList(xtid, serverip, serverid, port,appcode);
            }
            else
            {
                temp = SystemVariable.GetIntance().GetDataFromServer(xtid, serverip, serverid, port, appcode);
            }
            // When neither path produced a list, defaults are built from the group name and title
            // stored on the matching system table row, or empty strings when no row matches.
            if (temp == null)
            {
                DataRow vDataRow = SystemVariable.GetIntance().FindSystemTableRow(xtid, serverip, serverid, port, appcode);
                string yhzmc = "";
                string yhzbt = "";
                if (vDataRow != null)
                {
                    yhzmc = vDataRow["yhzname"].ToString();
                    yhzbt = vDataRow["yhzbt"].ToString();
                }
                temp = SystemVariable.GetIntance().ReturnDefaultKeyPair(temp,yhzmc,yhzbt);
            }

            // Saved before returning, because the lookups above may have changed the private
            // table.
            Save();
            return temp;
        }
        /// <summary>
        /// 获取用户组名称
        /// </summary>
        /// <returns></returns>
        public string getYHZName(string xtid, string serverip, string serverid, string port,string appcode)
        {
            // Cache key example: xtid "3", serverip "h", serverid "s", port "80" and appcode "A"
            // give "3-h-s-80-A".
            string temp = string.Empty;
            if (vYHZNameDictionaryList==null)
            {
                vYHZNameDictionaryList = new Dictionary<string, string>();
            }
            string keystring = string.Format("{0}-{1}-{2}-{3}-{4}", xtid, serverip, serverid, port, appcode);
            if (vYHZNameDictionaryList.ContainsKey(keystring))
            {
                // On a cache hit, the name is written back through SetYHZNAME, which also
                // refreshes the global YHZMC property and SystemVariable.Update, then saved and
                // returned.
                temp = vYHZNameDictionaryList[keystring];
                //保存原始用户组名称
                SetYHZNAME(xtid, serverip, serverid, port, temp, appcode);
                Save();
                return temp;
            }
         
            // On a miss, SystemVariable.getYHZName is asked first, and GetYhZNAME only when that
            // gives null or empty.
            string ResultValue = SystemVariable.GetIntance().getYHZName(xtid, serverip, serverid, port,appcode);
            if (string.IsNullOrEmpty(ResultValue))
            {
                ResultValue = SystemVariable.GetIntance().GetYhZNAME(xtid, serverip, serverid, port,appcode);
            }
            if (!string.IsNullOrEmpty(temp))
            {
                if (!temp.Equals(ResultValue, StringComparison.OrdinalIgnoreCase))
                {
                    temp = ResultValue;
                    //保存原始用户组名称
                    SetYHZNAME(xtid, serverip, serverid, port, ResultValue, appcode);
                    
                }
            }
            else
            {
                // A non-empty result is cached through SetYHZNAME; an empty one is returned
                // uncached, so the next call queries again.
                temp = ResultValue;
                if (!string.IsNullOrEmpty(ResultValue))
                {
                    //保存原始用户组名称
                    SetYHZNAME(xtid, serverip, serverid, port, ResultValue, appcode);
                }
            }
            
            Save();
            return temp;
        }
        /// <summary>
        /// 获取用户组标题
        /// </summary>
        /// <returns></returns>
        public string getYHZBT(string xtid, string serverip, string serverid, string port, string groupname,string appcode)
        {
            // The title is looked up without the group name first, and with groupname only when
            // that result is null or blank.
            string temp = SystemVariable.GetIntance().getYHZBT(xtid, serverip, serverid, port,appcode);
            if (temp == null || temp.Trim() == "")
                temp = SystemVariable.GetIntance().GetYhZBT(xtid, serverip, serverid, port, groupname,appcode);
            Save();
            return temp;
        }

        /// <summary>
        /// 数据保存
        /// </summary>
        public void Save()
        {
            // Every save path in this form goes through SavePrivateTable on the singleton.
            SystemVariable.GetIntance().SavePrivateTable();
        }
        /// <summary>
        /// Sets the cached group name for one server and app combination, then mirrors it into the
        /// global YHZMC property and SystemVariable.Update.
        /// </summary>
        public void SetYHZNAME(string xtid,string serverip,string serverid,string port, string yhzmc,string appcode)
        {
            if (vYHZNameDictionaryList == null)
            {
                vYHZNameDictionaryList = new Dictionary<string, string>();
            }
            string keystring = string.Format("{0}-{1}-{2}-{3}-{4}", xtid, serverip, serverid, port, appcode);
            // Removing before adding replaces an existing entry instead of letting Dictionary.Add
            // throw on a duplicate key.
            if (vYHZNameDictionaryList.ContainsKey(keystring))
            {
                vYHZNameDictionaryList.Remove(keystring);
            }
            vYHZNameDictionaryList.Add(keystring, yhzmc);
            SetYHZMCGlobalVariable("YHZMC", yhzmc);
            SystemVariable.GetIntance().Update(xtid, serverip, serverid, port, yhzmc, appcode);
        }
        /// <summary>
        /// After the call the global property holds Value, whether or not the key existed; an empty
        /// or null Value is stored as given.
        /// </summary>
        private void SetYHZMCGlobalVariable(string ColumnName,string Value)
        {
                if (PublicVariable.GlobalProperty.GetInstance().KeyIsExists(ColumnName))
                {
                    PublicVariable.GlobalProperty.GetInstance().RemoveGlobalProperty(ColumnName);
                    PublicVariable.GlobalProperty.GetInstance().AddGlobalProperty(ColumnName, Value);
                }
                else
                {
                    PublicVariable.GlobalProperty.GetInstance().AddGlobalProperty(ColumnName, Value);
                }
        }
        #region ISystemVarControl 接口实现
        /// <summary>
        /// 获取全部用户组名称
        /// </summary>
        /// <returns></returns>
        public string getAllYHZName(string xtid, string serverip, string serverid, string port,string _appcode)
        {
            // Pure forward to the singleton with the same arguments.
            return SystemVariable.GetIntance().getAllYHZName(xtid, serverip, serverid, port, _appcode);
        }

        #endregion
        /// <summary>
        /// 私有字典，缓存已经登录过得服务信息
        /// </summary>
        public static Dictionary<System.Collections.Hashtable, bool> MyDict = new Dictionary<System.Collections.Hashtable, bool>();
        #region  数据容器方法

        /// <summary>
        /// 行数据容器
        /// </summary>
        /// <returns>行数据容器</returns>
        public Dictionary<Hashtable, bool> DataSetGetInfo()
        {
            
            // Returns the live static dictionary itself, so entries a caller adds or removes
            // change what ReturnFlag finds.
            return MyDict;
        }
        #endregion

        /// <summary>
        /// 判断变量行是否为只读(公用)变量，并设置相应控件的可用状态
        /// </summary>
        /// <param name="vDataRow"></param>
        /// <returns></returns>
        private bool FindOnlyBrowser(DataRow vDataRow)
        {
            // Side effect on every call: all three editor groups are first enabled, then
            // re-disabled for public rows.
            Set_groupControl_Baseinfo_Enabled(true);
            Set_groupControl_Default_ControlEnabled(true);
            Set_groupControl_Variable_Enabled(true);
            // Rows without an lx column count as private; lx parsed with default integer rules, so
            // " 1" also counts as public, while a non-numeric value gives 0.
            if (vDataRow != null && vDataRow.Table.Columns.Contains("lx"))
            {
                string lx = vDataRow["lx"].ToString();
                int intlx;
                int.TryParse(lx, out intlx);
                if (intlx == 1)
                {
                    // Public rows keep only the value group editable, so their value can still be
                    // set while name, type and flags stay locked.
                    Set_groupControl_Baseinfo_Enabled(false);
                    Set_groupControl_Default_ControlEnabled(false);
                    Set_groupControl_Variable_Enabled(true);
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// The expression box is always switched off here; only
        /// comboBoxEdit_Type_SelectedIndexChanged turns it on.
        /// </summary>
        private void Set_groupControl_Default_ControlEnabled(bool enabled)
        {
            comboBoxEdit_Type.Enabled = enabled;
            comboBoxEdit_Type1.Enabled = false;
            comboBoxEdit_MRZ.Enabled = enabled;
        }
        /// <summary>
        /// The expression box is always switched off here, and only the XSMS handler turns it back
        /// on for modes 1 to 3; since row loading sets the mode after calling FindOnlyBrowser, list
        /// rows end up with it enabled.
        /// </summary>
        private void Set_groupControl_Variable_Enabled(bool enabled)
        {
            comboBoxEdit_XSMS.Enabled = enabled;
            comboBoxEdit_QZBDS.Enabled = false;
            comboBoxEdit_VALUE.Enabled = enabled;
        }
        /// <summary>
        /// Covers only the base-settings editors; Add and Delete are handled by the callers.
        /// </summary>
        private void Set_groupControl_Baseinfo_Enabled(bool enabled)
        {
            comboBoxEdit_DataType.Enabled = enabled;
            textEdit_blbt.Enabled = enabled;
            textEdit_blmc.Enabled = enabled;
            checkEdit_FormTitle.Enabled = enabled;
            checkEdit_Menu.Enabled = enabled;
            checkEdit_xs.Enabled = enabled;
        }

        #region
        /// <summary>
        /// 跳转验证框架
        /// </summary>
        /// <param name="serverip">服务地址</param>
        /// <param name="serviceid">服务ID</param>
        /// <param name="port">端口</param>
        /// <param name="xtid">系统ID</param>
        /// <returns></returns>
        public static bool ReturnFlag(string serverip, string serviceid, string port, int xtid)
        {
            Hashtable ht = new Hashtable();
            // If any part is empty, the key stays an empty Hashtable, which no recorded entry
            // matches.
            if (!string.IsNullOrEmpty(serverip) && !string.IsNullOrEmpty(serviceid) && !string.IsNullOrEmpty(port) && !string.IsNullOrEmpty(xtid.ToString().Trim()))
            {
                // xtid is stored as a boxed int, not as text, so matching compares integer values,
                // and 3 matches 3.
                ht.Add("serverip", serverip);
                ht.Add("serviceid", serviceid);
                ht.Add("port", port);
                ht.Add("xtid", xtid);
            }
            // Hashtable keys compare by reference, so the recorded entry is found by its values.
            foreach (KeyValuePair<Hashtable, bool> vItem in MyDict)
            {
                // A match needs the same number of keys and equal values for every key of the
                // probe.
                bool vSame = vItem.Key.Count == ht.Count;
                foreach (DictionaryEntry vEntry in ht)
                {
                    vSame = vSame && object.Equals(vItem.Key[vEntry.Key], vEntry.Value);
                }
                if (vSame)
                {
                    return vItem.Value;
                }
            }
            // No match returns false, the same answer as an entry recorded with false.
            return false;
        }
        /// <summary>
        /// 添加字典的相关返回值
        /// </summary>
        /// <param name="serverip"></param>
        /// <param name="serviceid"></param>
        /// <param name="port"></param>
        /// <param name="xtid"></param>
        /// <param name="flag"></param>
        public static void AddDict(string serverip, string serviceid, string port, int xtid, bool flag)
        {
            // Entries are only recorded when the three strings are non-empty.
            if (!string.IsNullOrEmpty(serverip) && !string.IsNullOrEmpty(serviceid) && !string.IsNullOrEmpty(port) && !string.IsNullOrEmpty(xtid.ToString().Trim()))
            {
                Hashtable ht = new Hashtable();
                ht.Add("serverip", serverip);
                ht.Add("serviceid", serviceid);
                ht.Add("port", port);
                ht.Add("xtid", xtid);
                // Each call adds a new Hashtable instance, which never collides as a key, so
                // repeated calls for the same server add more entries, and ReturnFlag returns
                // whichever matching one the enumeration reaches first.
                MyDict.Add(ht, flag);
            }
        }
        #endregion
        /// <summary>
        /// 获取当前选中系统及变量行的服务调用参数
        /// </summary>
        /// <param name="vTreeList"></param>
        /// <param name="vGridView"></param>
        /// <returns></returns>
        private MobleServiceValue GetValue(DevExpress.XtraTreeList.TreeList vTreeList, GridView vGridView)
        {
            // Builds the service call parameters for the focused variable, or returns null without
            // a focused application node and data row.
            if (vTreeList != null && vTreeList.FocusedNode != null && vTreeList.FocusedNode.Tag is TreeExpandsObject && vGridView != null && vGridView.FocusedRowHandle > -1)
            {
                DataRow vRow = (vTreeList.FocusedNode.Tag as TreeExpandsObject).DataRow_KM_E05;
                if (vRow != null)
                {
                    DataRow vGridView_Row = vGridView.GetDataRow(vGridView.FocusedRowHandle);
                    if (vGridView_Row != null)
                    {
                        MobleServiceValue vObjectValue = new MobleServiceValue();

                        vObjectValue.ServerIP = vRow["FWQDZ"].ToString();
                        vObjectValue.ServiceID = vRow["FWID"].ToString();
                        vObjectValue.Port = vRow["PORT"].ToString();
                        vObjectValue.XT_ID = vRow["XT_ID"].ToString();
                        // The variable's qzbds expression becomes the data-source ID sent to the
                        // server.
                        vObjectValue.SJYID = vGridView_Row["qzbds"].ToString();
                        vObjectValue.BLMC = vGridView_Row["blmc"].ToString();
                        // The service app code is TYRZ_APP_CODE, not app_code, matching the other
                        // server calls in this form.
                        vObjectValue.AppCode = vRow["TYRZ_APP_CODE"].ToString();
                        return vObjectValue;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// 获取控件选中行中的值
        /// </summary>
        /// <param name="vGridView"></param>
        /// <returns></returns>
        private string GetQZBTS(GridView vGridView)
        {
            // Returns empty text when nothing is focused, which the XSMS handler then adds as the
            // only expression entry.
            if (vGridView != null && vGridView.FocusedRowHandle > -1)
            {
                DataRow vDataRow = vGridView.GetDataRow(vGridView.FocusedRowHandle);
                if (vDataRow != null)
                {
                    return vDataRow["qzbds"].ToString();
                }
            }
            return "";
        }
        /// <summary>
        /// 下拉框变更事件处理
        /// 设置值域选中行中内容
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboBoxEdit_QZBDS_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Fetches the data object named by the focused row's expression and offers its values
            // for that variable's name.
            MobleServiceValue vObjectValue = GetValue(treeList_SystemVariable, gridView_SystemVariableTable);
            if (vObjectValue != null)
            {
                string temp = DataCommunication.GetInstance().GetDataObjectCompressData(vObjectValue.ServerIP, vObjectValue.ServiceID, vObjectValue.Port, vObjectValue.XT_ID, vObjectValue.SJYID, vObjectValue.Pramsg, vObjectValue.AppCode);
                // Unlike the other server checks here, only "ERROR:" with the colon marks a failed
                // reply.
                if (temp != null && temp.Trim() != "" && temp.ToUpper().IndexOf("ERROR:") < 0)
                {
                    // The list is only cleared after a usable reply, so on a failed fetch the
                    // previous entries stay.
                    comboBoxEdit_VALUE.Properties.Items.Clear();
                    ArrayList vValue = AnalyzesXml(temp, vObjectValue.BLMC);
                    if (vValue != null)
                    {
                        foreach (object vObject in vValue)
                        {
                            comboBoxEdit_VALUE.Properties.Items.Add(vObject.ToString());
                        }
                        // The focused row's own value is selected when it is in the list, else
                        // the first value. This raises SelectedValueChanged, which writes the
                        // selection into the focused row.
                        if (comboBoxEdit_VALUE.Properties.Items.Count > 0)
                        {
                            int vIndex = comboBoxEdit_VALUE.Properties.Items.IndexOf(gridView_SystemVariableTable.GetDataRow(gridView_SystemVariableTable.FocusedRowHandle)["value"].ToString());
                            // For a list A, B, C and a row value of C the index is 2; a row value
                            // missing from the list gives -1 and falls back to 0.
                            comboBoxEdit_VALUE.SelectedIndex = vIndex > 0 ? vIndex : 0;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 值域方式变更事件处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboBoxEdit_Type1_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// 将字符串转为XPath字面量
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string ToXPathLiteral(string value)
        {
            // Picks a quote style that the value does not contain: abc becomes 'abc' and it's
            // becomes "it's", while a'b"c, which has both, becomes concat('a',"'",'b"c').
            if (value.IndexOf('\'') < 0)
                return "'" + value + "'";
            if (value.IndexOf('"') < 0)
                return "\"" + value + "\"";
            return "concat('" + value.Replace("'", "',\"'\",'") + "')";
        }
        /// <summary>
        /// 解析XML
        /// 设置值域字段
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        private ArrayList AnalyzesXml(string xml, string blmc)
        {
            // Returns null for blank input, for a name not declared under metaFields, and for any
            // parse or lookup error.
            if (xml != null && xml.Trim() != "" && blmc != null && blmc.Trim() != "")
            {
                try
                {
                    XmlDocument vXmlDocument = new XmlDocument();
                    vXmlDocument.XmlResolver = null;
                    vXmlDocument.LoadXml(xml);
                    // The field must be declared under metaFields before any row values are read.
                    XmlNode vXmlNode = vXmlDocument.SelectSingleNode("data-set//metaFields//field[@name=" + ToXPathLiteral(blmc) + "]");
                    if (vXmlNode != null)
                    {
                        XmlNodeList listnodes = vXmlDocument.SelectNodes("data-set//rows//row");
                        if (listnodes != null)
                        {
                            ArrayList arlist = new ArrayList();
                            foreach (XmlNode xn in listnodes)
                            {
                                // Each row contributes its column of that name; rows without it
                                // are skipped.
                                vXmlNode = xn.SelectSingleNode("column[@name=" + ToXPathLiteral(blmc) + "]");
                                if (vXmlNode != null)
                                {
                                    // A matching column without a value attribute throws here, and
                                    // the catch turns the whole result into null.
                                    string tmp = vXmlNode.Attributes["value"].Value;
                                    // Duplicates are dropped while first-seen order is kept, so
                                    // rows A, B, A give A, B.
                                    if (!arlist.Contains(tmp))
                                    {
                                        arlist.Add(tmp);
                                    }
                                }
                            }
                            return arlist;
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            return null;
        }
        /// <summary>
        /// 根据选中节点从服务器获取当前用户信息
        /// </summary>
        /// <param name="vNode"></param>
        /// <param name="yhm"></param>
        private Userinfo YHMArriable(TreeListNode vNode, string yhm)
        {
            // Returns null on a blank or error reply, an empty result, or any exception such as a
            // missing column.
            if (vNode != null && vNode.Tag is TreeExpandsObject)
            {
                DataRow vRow = (vNode.Tag as TreeExpandsObject).DataRow_KM_E05;
                if (vRow != null)
                {
                    // The user name comes from the caller, StaticAttrible.YHM in
                    // FocusedNodeChanged, while the connection data comes from the node's KM_E05
                    // row.
                    string temp = DataCommunication.GetInstance().GetUser(vRow["FWQDZ"].ToString(), vRow["FWID"].ToString(), vRow["PORT"].ToString(), yhm, vRow["TYRZ_APP_CODE"].ToString());
                    if ((temp != null) && (temp.Trim() != "") && (temp.ToUpper().IndexOf("ERROR") < 0))
                    {
                        try
                        {
                            DataSet vDataSet = new DataSet();
                            vDataSet.ReadXml(CreateXmlReader(temp));
                            // Only the first row of the first table is used.
                            if (vDataSet != null && vDataSet.Tables.Count > 0 && vDataSet.Tables[0].Rows.Count > 0)
                            {
                                Userinfo vUserinfo = new Userinfo();
                                vUserinfo.YHM = vDataSet.Tables[0].Rows[0]["yhm"].ToString();
                                vUserinfo.YHMQC = vDataSet.Tables[0].Rows[0]["yhmqc"].ToString();
                                vUserinfo.SZDW = vDataSet.Tables[0].Rows[0]["szdw"].ToString();
                                vUserinfo.GROUPNAMES = vDataSet.Tables[0].Rows[0]["groupnames"].ToString();
                                vUserinfo.GROUPTYPES = vDataSet.Tables[0].Rows[0]["grouptypes"].ToString();
                                vUserinfo.GROUPCLASSIFICATIONS = vDataSet.Tables[0].Rows[0]["groupclassifications"].ToString();
                                vUserinfo.USERTYPES = vDataSet.Tables[0].Rows[0]["usertypes"].ToString();
                                return vUserinfo;
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// 设置UI的取值
        /// </summary>
        /// <param name="vinfo"></param>
        /// <param name="vDataRow"></param>
        private void SetControl_YHZ(Userinfo vinfo,DataRow vDataRow)
        {
            // Fills the group combo for the application and then applies the stored group name, or
            // a selected entry when none is stored.
            int selectIndex=0;
            string yhzmc = null;
            if (vinfo != null&&vDataRow!=null)
            {
                // Refresh paints the label immediately, since group title lookups may block the UI
                // thread right after.
                labelControl_yhmch.Text = vinfo.YHMQC;
                labelControl_yhmch.Refresh();
                yhzmc = vDataRow["yhzname"].ToString();
                string appcode = vDataRow["app_code"].ToString();
                bool isFindIndex = false;
                // Once an app code's group table is cached, it is reused for the life of the form
                // without further server calls.
                if (vDictionaryValue.ContainsKey(appcode))
                {
                    if (vDictionaryValue[appcode].Count > 0)
                    {
                        comboBoxEdit_YHZ.Properties.Items.Clear();
                        Hashtable vhashTable = vDictionaryValue[appcode];
                        if (vhashTable != null)
                        {
                            int index = 0;
                            // Hashtable enumeration order is unspecified, so cached lists may not
                            // keep the order of GROUPNAMES.
                            foreach (DictionaryEntry item in vhashTable)
                            {
                                string yhzname = item.Key.ToString();
                                if (!isFindIndex)
                                {
                                    if (yhzmc != yhzname)
                                    {
                                        isFindIndex = true;
                                        selectIndex = index;
                                    }
                                }
                                comboBoxEdit_YHZ.Properties.Items.Add(item.Value as YHZObjectItem);
                                index++;
                            }
                        }
                    }
                }
                else
                {
                    Hashtable vhashTable = new Hashtable();
                    // GROUPNAMES is split on commas, and each name costs one GetGroup call through
                    // SetYHZBT.
                    string[] strGroupNames = vinfo.GROUPNAMES.Split(',');
                    for (int indexStrGroupNames = 0; indexStrGroupNames < strGroupNames.Length; indexStrGroupNames++)
                    {
                        string item = strGroupNames[indexStrGroupNames];
                        if (!isFindIndex)
                        {
                            if (yhzmc != item)
                            {
                                isFindIndex = true;
                                selectIndex = indexStrGroupNames;
                            }
                        }
                        // Groups whose title lookup fails are left out of both the combo and the
                        // cache; duplicates such as "A,B,A" appear three times in the combo but
                        // are stored twice in the cache.
                        YHZObjectItem myItem=SetYHZBT(vDataRow, item);
                        if (myItem!=null)
                        {
                            if (!vhashTable.Contains(item))
                            {
                                vhashTable.Add(item, myItem);
                            }
                            this.comboBoxEdit_YHZ.Properties.Items.Add(myItem);
                        }
                    }
                    // The table is cached under the app code even when it ends up empty.
                    vDictionaryValue.Add(appcode, vhashTable);

                }
                if (string.IsNullOrEmpty(yhzmc))
                {
                    selectIndex = 0;
                }
            }

            // Without user info yhzmc stays null, so this branch also handles failed user lookups.
            if (string.IsNullOrEmpty(yhzmc))
            {
                if (this.comboBoxEdit_YHZ.Properties.Items.Count > 0)
                {
                    // Setting the index raises comboBoxEdit_YHZ_SelectedIndexChanged, which
                    // applies the chosen group through SetYHZNameValue.
                    this.comboBoxEdit_YHZ.SelectedIndex = selectIndex;
                }
                else
                {
                    SetYHZNameValue(yhzmc);
                }
            }
            else
            {
                // A stored group name is shown as the combo text and applied directly, whether or
                // not it appears in the list.
                comboBoxEdit_YHZ.Text = yhzmc;
                SetYHZNameValue(yhzmc);
            }
        }
        /// <summary>
        /// MRZ值变更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboBoxEdit_MRZ_SelectedValueChanged(object sender, EventArgs e)
        {
            // Writes the default as the row's value without the display mode, then copies it into
            // the value box and writes again with the mode.
            Setting_GridviewRowForm(this.gridControl_SystemVariable, treeList_SystemVariable, this.gridView_SystemVariableTable, comboBoxEdit_MRZ.Text, "", true);
            comboBoxEdit_VALUE.Text = comboBoxEdit_MRZ.Text;
            comboBoxEdit_VALUE_SelectedValueChanged(sender, e);
        }
        /// <summary>
        /// VALUE值变更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboBoxEdit_VALUE_SelectedValueChanged(object sender, EventArgs e)
        {
            // The value box wins unless it is blank, in which case the default-value text is used.
            string val = "";
            if (comboBoxEdit_VALUE.Text.Trim() != "")
            {
                val = comboBoxEdit_VALUE.Text;
            }
            else
            {
                val = comboBoxEdit_MRZ.Text;
            }
            // The mode is sent as the selected index in text form, for example "2" for 参照表下拉框, or
            // "-1" when nothing is selected.
            string xsms = this.comboBoxEdit_XSMS.SelectedIndex.ToString();
            this.Setting_GridviewRowForm(this.gridControl_SystemVariable, treeList_SystemVariable, this.gridView_SystemVariableTable, val, xsms, false);
        }
        /// <summary>
        /// 修改DataTable的值
        /// </summary>
        /// <param name="GridControl"></param>
        /// <param name="vTreeList"></param>
        /// <param name="gridView_SystemVariableTable"></param>
        /// <param name="value"></param>
        private void Setting_GridviewRowForm(GridControl GridControl, DevExpress.XtraTreeList.TreeList vTreeList, GridView gridView_SystemVariableTable, string value, string xsms, bool mrz)
        {
            // Updates the focused row of the focused application's table; does nothing when either
            // is missing.
            if (GridControl != null && vTreeList != null && vTreeList.FocusedNode != null && vTreeList.FocusedNode.Tag is TreeExpandsObject && gridView_SystemVariableTable != null && gridView_SystemVariableTable.FocusedRowHandle > -1)
            {
                DataRow vGridView_Row = gridView_SystemVariableTable.GetDataRow(gridView_SystemVariableTable.FocusedRowHandle);
                DataTable vTable = (vTreeList.FocusedNode.Tag as TreeExpandsObject).DataTable_KM_A02;
                if (vGridView_Row != null && vTable != null)
                {
                    DataRow vDataRow;
                    // The mrz flag picks the update overload: with it the display mode is not
                    // written, without it the xsms text is written too.
                    if (!mrz)
                        vDataRow = SystemVariable.GetIntance().SystemVariable_UpdateRow(vTable, vGridView_Row["blmc"].ToString(), vGridView_Row["xt_id"].ToString(), vGridView_Row["app_code"].ToString(), value, xsms);
                    else
                        vDataRow = SystemVariable.GetIntance().SystemVariable_UpdateRow(vTable, vGridView_Row["blmc"].ToString(), vGridView_Row["xt_id"].ToString(), vGridView_Row["app_code"].ToString(), value);
                    // Rebinding shows the updated table, and the false flag is the same one used
                    // after every add and update.
                    GridControl.DataSource = (vTreeList.FocusedNode.Tag as TreeExpandsObject).DataTable_KM_A02;
                    SystemVariable.GetIntance().AllSystemVariable_Opertion(vDataRow, false);
                }
            }
        }
        /// <summary>
        /// Enter commits typed text, which matters in manual mode, where no list selection raises
        /// the change event.
        /// </summary>
        private void comboBoxEdit_VALUE_KeyDown(object sender, KeyEventArgs e)
        {
            if (e != null && e.KeyCode == Keys.Enter)
            {
                comboBoxEdit_VALUE_SelectedValueChanged(sender, e);
            }
        }

        /// <summary>
        /// Applies whatever text the group combo shows after a selection.
        /// </summary>
        private void comboBoxEdit_YHZ_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetYHZNameValue(comboBoxEdit_YHZ.Text);
        }
        /// <summary>
        /// Records a group choice for the focused application and refreshes what depends on it.
        /// </summary>
        private void SetYHZNameValue(string name)
        {
            // Requires a focused application node and a name other than empty text.
            if (treeList_SystemVariable.FocusedNode != null && treeList_SystemVariable.FocusedNode.Tag is TreeExpandsObject && name != "")
            {
                DataRow vDataRow = (treeList_SystemVariable.FocusedNode.Tag as TreeExpandsObject).DataRow_KM_E05;
                if (vDataRow != null)
                {
                    string appcode = vDataRow["app_code"].ToString();
                    string groups = "";
                    //要返回的YHZ标题
                    string yhzbt = "";
                    // The title and user list come from the per-app cache; a name not found there
                    // leaves both as empty text.
                    if (vDictionaryValue.ContainsKey(appcode))
                    {
                        Hashtable vhashTable = vDictionaryValue[appcode];
                        if (vhashTable.Contains(name))
                        {
                            YHZObjectItem myitem = vhashTable[name] as YHZObjectItem;
                            groups = myitem.USERS;
                            yhzbt = myitem.YHZBT;
                        }
                    }
                    // The current loaded flag is passed along with the group data, the current
                    // user's full name and the title.
                    DataRow myrow = vSystemVariable.Km_E05_UpdateDataRow(appcode, name, StaticAttrible.YHMQC, yhzbt,groups, vDataRow["loaded"].ToString());
                    if (myrow != null)
                    {
                        (treeList_SystemVariable.FocusedNode.Tag as TreeExpandsObject).DataRow_KM_E05 = myrow;
                    }
                    (treeList_SystemVariable.FocusedNode.Tag as TreeExpandsObject).DataTable_KM_A02 = vSystemVariable.ChangValue((treeList_SystemVariable.FocusedNode.Tag as TreeExpandsObject).DataTable_KM_A02, appcode, yhzbt, name);
                    labelControl_Title.Text = yhzbt;//用户组标题
                    
                    // The global YHZMC property always ends up holding the applied group name.
                    SetYHZMCGlobalVariable("YHZMC", name);
                    labelControl_Title.Refresh();
                }
            }
            else if (string.IsNullOrEmpty(name))
            {
                // When the first branch does not apply, an empty or null name is still stored as
                // YHZMC.
                SetYHZMCGlobalVariable("YHZMC", name);
            }
        }
        private YHZObjectItem SetYHZBT(DataRow vDataRow, string groupname)
        {
            // Returns null for a null row, a blank or error reply, or an empty result.
            if (vDataRow != null)
            {
                string temp = DataCommunication.GetInstance().GetGroup(vDataRow["FWQDZ"].ToString(),vDataRow["FWID"].ToString(),vDataRow["PORT"].ToString(),groupname, vDataRow["TYRZ_APP_CODE"].ToString());
                if ((temp != null) && (temp.Trim() != "") && (temp.ToUpper().IndexOf("ERROR") < 0))
                {
                    DataSet vDataSet = new DataSet();
                    // Parse errors are not caught here; they propagate through SetControl_YHZ to
                    // FocusedNodeChanged, whose catch swallows them.
                    vDataSet.ReadXml(CreateXmlReader(temp));
                    if (vDataSet != null && vDataSet.Tables.Count > 0 && vDataSet.Tables[0].Rows.Count > 0)
                    {
                        YHZObjectItem myitem = new YHZObjectItem();
                        myitem.YHZMC =groupname;
                        // Only the group name and its title are filled in on the returned item.
                        myitem.YHZBT = vDataSet.Tables[0].Rows[0]["yhzbt"].ToString();
                        return myitem;
                    }
                }
            }
            return null;
        }
        private void comboBoxEdit_MRZ_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter commits a typed default value the same way a list selection would.
            if (e != null && e.KeyCode == Keys.Enter)
            {
                comboBoxEdit_MRZ_SelectedValueChanged(sender, e);
            }
        }

        /// <summary>
        /// Every close request is cancelled whatever its reason: the form saves through the Save
        /// button handler and hides, so the singleton stays usable.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            simpleButton_Save_Click(sender, e);
            e.Cancel = true;
            this.Hide();
        }


        /// <summary>
        /// On the "公用参数" root it reloads the application list from the server; on an application
        /// node it refetches that application's variables.
        /// </summary>
        private void toolStripMenuItem_Refresh_Click(object sender, EventArgs e)
        {
            try
            {
                if (treeList_SystemVariable.FocusedNode != null)
                {
                    //刷新系统集合
                    if (treeList_SystemVariable.FocusedNode.GetDisplayText(0).Trim() == "公用参数")
                    {
                        this.treeList_SystemVariable.BeginUpdate();
                        try
                        {
                            this.treeList_SystemVariable.Nodes.Clear();
                            // The tree is emptied here and only gets nodes back through the fill
                            // event handler.
                            this.treeList_SystemVariable.EndUpdate();
                            if (vIsEnabled == true)
                            {
                                // In a temp-control frame the tree is cleared but the list is not
                                // refetched.
                                if (IsTempControl == false)
                                {
                                    string ResultValue = DataCommunication.GetInstance().getIntegrationSystems(0);
                                    vSystemVariable.InitSystemTable(ResultValue);
                                    SystemVariable.GetIntance().IsGetKM_E05 = true;

                                }
                            }
                        }
                        catch (Exception vE)
                        {
                            XtraMessageBox.Show(Global.GlobalResource.GetResourceValue(Global.GlobalCulture.CurrentCulture, "SystemVariable.MainForm", "Message21") + vE.Message);
                            // The return still runs the finally block below, so the form is saved
                            // and the cursor restored.
                            return;
                        }
                    }
                    else if (treeList_SystemVariable.FocusedNode.Tag is TreeExpandsObject)
                    {
                        // True keeps the user labels and group combo, since the application does
                        // not change.
                        ClearValue(true);
                        DataRow vDataRow = (treeList_SystemVariable.FocusedNode.Tag as TreeExpandsObject).DataRow_KM_E05;
                        string appcode = vDataRow["app_code"].ToString();
                        // Refetches unconditionally, ignoring the loaded flag that
                        // FocusedNodeChanged checks.
                        GetVariableTab(vDataRow, treeList_SystemVariable.FocusedNode.Tag as TreeExpandsObject);
                        ChangeCaption(gridView_SystemVariableTable);
                    }
                }
            }
            catch (System.Exception vE)
            {
                XtraMessageBox.Show(Global.GlobalResource.GetResourceValue(Global.GlobalCulture.CurrentCulture, "SystemVariable.MainForm", "Message22") + vE.Message);
            }
            finally
            {
                Save();
                vWaitForm.Hide();
                this.Cursor = Cursors.Default;
                Application.DoEvents();
            }
        }

        /// <summary>
        /// 清理相应控件中的值
        /// </summary>
        private void ClearValue(bool refresh)
        {
            // Resets the editor panel; the data-type box falls back to its first item, CHAR.
            this.textEdit_blbt.Text = "";
            this.textEdit_blmc.Text = "";
            this.comboBoxEdit_DataType.SelectedIndex = 0;
            // Changing the mode to 0 raises the XSMS handler, which also empties the value list
            // and switches off the expression box.
            this.comboBoxEdit_XSMS.SelectedIndex = 0;
            this.comboBoxEdit_QZBDS.Text = "";
            this.comboBoxEdit_VALUE.Text = "";
            // False also clears the group combo, user name and group title labels, for when a
            // different application is selected.
            if (!refresh)
            {
                this.comboBoxEdit_YHZ.Text = "";
                this.labelControl_yhmch.Text = "";
                this.labelControl_Title.Text = "";
            }
        }

        /// <summary>
        /// Reloads the panel from the focused row after rebinding, since a rebind can leave the
        /// focused handle unchanged and so raise no FocusedRowChanged. Unlike that handler, nothing
        /// is written back first.
        /// </summary>
        private void gridView_SystemVariableTable_DataSourceChanged(object sender, EventArgs e)
        {
            if (sender != null && sender is DevExpress.XtraGrid.Views.Grid.GridView)
            {
                GridView vGridView = sender as GridView;
                if (vGridView.FocusedRowHandle > -1)
                {
                    DataRow vDataRow = vGridView.GetDataRow(vGridView.FocusedRowHandle);
                    comboBoxEdit_MRZ.Text = "";
                    comboBoxEdit_MRZ.Properties.Items.Clear();
                    if (vDataRow != null)
                    {
                        GetBaseinfo(vDataRow);
                        if (FindOnlyBrowser(vDataRow) == true)
                        {
                            Set_groupControl_Baseinfo_Enabled(false);
                            simpleButton_Delete.Enabled = false;
                        }
                        else
                        {
                            Set_groupControl_Baseinfo_Enabled(true);
                            simpleButton_Delete.Enabled = true;
                        }
                        comboBoxEdit_MRZ.Text = vDataRow["mrz"].ToString();

                        int xsms = 0;
                        if (vDataRow["xsms"] != null)
                            int.TryParse(vDataRow["xsms"].ToString(), out xsms);
                        // Same forced reset as in FocusedRowChanged, so the XSMS handler runs for
                        // the reloaded row.
                        comboBoxEdit_XSMS.SelectedIndex = 0;
                        switch (xsms)
                        {
                            case 1:
                                comboBoxEdit_XSMS.SelectedIndex = 1;
                                break;
                            case 2:
                                comboBoxEdit_XSMS.SelectedIndex = 2;
                                break;
                            case 3:
                                comboBoxEdit_XSMS.SelectedIndex = 3;
                                break;
                            default:
                                comboBoxEdit_XSMS.SelectedIndex = 0;
                                comboBoxEdit_VALUE.Text = vDataRow["value"].ToString();
                                break;
                        }
                    }
                    else
                    {
                        comboBoxEdit_XSMS.SelectedIndex = 0;
                    }
                }
            }

        }
        /// <summary>
        /// 获取服务中一个应用的用户组信息
        /// </summary>
        /// <param name="serverip"></param>
        /// <param name="serverid"></param>
        /// <param name="port"></param>
        /// <param name="xtid"></param>
        /// <param name="appcode"></param>
        /// <returns></returns>
        public Dictionary<string, string> GetUserGroupDictionary(string serverip, string serverid, string port, string xtid, string appcode)
        {
            // Forwards to the singleton with the server coordinates.
            return SystemVariable.GetIntance().GetUserGroupDictionary(serverip, serverid, port, xtid, appcode);
        }
        /// <summary>
        /// 获取SystemVariable表中的某一系统用户所属的用户组信息
        /// 根据appcode来查找
        /// </summary>
        /// <param name="appcode">应用编号</param>
        /// <returns>用户组列表</returns>
        public Dictionary<string, string> GetUserGroupDictionary(string appcode)
        {
            // Forwards to the singleton, which looks the groups up by app code alone.
            return SystemVariable.GetIntance().GetUserGroupDictionary(appcode);
        }
    }

}
