// Stand-in for DevExpress XtraGrid controls (GridControl, GridView, GridColumn): a Windows Forms DataGridView with only the members MainForm uses.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    /// <summary>
    /// A grid showing a DataTable through its MainView, one text column per table column.
    /// The DataGridView already implements ISupportInitialize, which InitializeComponent casts to.
    /// </summary>
    public class GridControl : DataGridView, ISupportInitialize
    {
        private object vDataSource;
        private BaseView vMainView;
        private int vSuppressCellChange;

        /// <summary>
        /// Creates a grid that shows only the columns its view builds.
        /// </summary>
        public GridControl()
        {
            AllowUserToAddRows = false;
            AutoGenerateColumns = false;
            ViewCollection = new List<BaseView>();
            LevelTree = new GridLevelTree();
            EmbeddedNavigator = new GridEmbeddedNavigator();
        }

        /// <summary>
        /// The shown table. Assigning the same object again does nothing; another object rebinds,
        /// focuses its first row (-1 when empty) without FocusedRowChanged, then raises the view's DataSourceChanged.
        /// </summary>
        public new object DataSource
        {
            get
            {
                return vDataSource;
            }
            set
            {
                if (ReferenceEquals(value, vDataSource))
                {
                    return;
                }
                vDataSource = value;
                GridView vView = vMainView as GridView;
                vSuppressCellChange++;
                try
                {
                    if (vView != null)
                    {
                        vView.BuildColumns(value as DataTable);
                    }
                    base.DataSource = value;
                }
                finally
                {
                    vSuppressCellChange--;
                }
                if (vView != null)
                {
                    vView.OnDataSourceReplaced();
                }
            }
        }

        /// <summary>
        /// The view that shows the data.
        /// </summary>
        public BaseView MainView
        {
            get
            {
                return vMainView;
            }
            set
            {
                vMainView = value;
                GridView vView = value as GridView;
                if (vView != null)
                {
                    vView.GridControl = this;
                }
            }
        }

        /// <summary>
        /// The grid's views, kept for the designer.
        /// </summary>
        public List<BaseView> ViewCollection { get; private set; }

        /// <summary>
        /// The detail levels, kept for the designer.
        /// </summary>
        public GridLevelTree LevelTree { get; private set; }

        /// <summary>
        /// The navigator, kept for the designer.
        /// </summary>
        public GridEmbeddedNavigator EmbeddedNavigator { get; private set; }

        internal DataTable Table
        {
            get
            {
                return vDataSource as DataTable;
            }
        }

        /// <summary>
        /// Moves the grid's current cell to the row, or clears it for -1, without reporting a focus change.
        /// </summary>
        internal void MoveCurrentRow(int handle)
        {
            vSuppressCellChange++;
            try
            {
                if (handle < 0 || handle >= Rows.Count)
                {
                    CurrentCell = null;
                    return;
                }
                foreach (DataGridViewColumn vColumn in Columns)
                {
                    if (vColumn.Visible)
                    {
                        CurrentCell = Rows[handle].Cells[vColumn.Index];
                        return;
                    }
                }
            }
            catch (Exception)
            {
                // Without a window handle the grid may refuse to move; the view's focus still holds.
            }
            finally
            {
                vSuppressCellChange--;
            }
        }

        /// <summary>
        /// Runs the action with the grid's own current-cell changes not reported as focus changes.
        /// </summary>
        internal void Quietly(Action action)
        {
            vSuppressCellChange++;
            try
            {
                action();
            }
            finally
            {
                vSuppressCellChange--;
            }
        }

        /// <summary>
        /// Reports a row the user moved to (click or keys) to the view.
        /// </summary>
        protected override void OnCurrentCellChanged(EventArgs e)
        {
            base.OnCurrentCellChanged(e);
            GridView vView = vMainView as GridView;
            if (vSuppressCellChange == 0 && vView != null && CurrentCell != null)
            {
                vView.OnUserMovedTo(CurrentCell.RowIndex);
            }
        }

        /// <summary>
        /// Shows a column's value through its ColumnEdit's FormatEditValue.
        /// </summary>
        protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            GridView vView = vMainView as GridView;
            if (vView != null && e.ColumnIndex >= 0 && e.ColumnIndex < Columns.Count)
            {
                GridColumn vColumn = vView.Columns[Columns[e.ColumnIndex].Name];
                if (vColumn != null && vColumn.ColumnEdit != null)
                {
                    e.Value = vColumn.ColumnEdit.FormatValue(e.Value);
                }
            }
            base.OnCellFormatting(e);
        }
    }

    /// <summary>
    /// A detail level of a grid, kept for the designer.
    /// </summary>
    public class GridLevelNode
    {
        /// <summary>
        /// The relation the level shows.
        /// </summary>
        public string RelationName { get; set; }
    }

    /// <summary>
    /// The detail levels of a grid, kept for the designer.
    /// </summary>
    public class GridLevelTree
    {
        private readonly List<GridLevelNode> vNodes = new List<GridLevelNode>();

        /// <summary>
        /// The levels.
        /// </summary>
        public List<GridLevelNode> Nodes
        {
            get
            {
                return vNodes;
            }
        }
    }

    /// <summary>
    /// The grid's navigator, kept for the designer.
    /// </summary>
    public class GridEmbeddedNavigator
    {
        /// <summary>
        /// The navigator's name.
        /// </summary>
        public string Name { get; set; }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    /// <summary>
    /// A view of a grid's data; InitializeComponent brackets it with BeginInit/EndInit.
    /// </summary>
    public abstract class BaseView : Component, ISupportInitialize
    {
        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    /// <summary>
    /// When editor buttons show in grid cells.
    /// </summary>
    public enum ShowButtonModeEnum
    {
        /// <summary>Only in the focused row.</summary>
        ShowForFocusedRow
    }

    /// <summary>
    /// The row handles before and after a focus change; -1 is no row.
    /// </summary>
    public class FocusedRowChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Creates the arguments.
        /// </summary>
        public FocusedRowChangedEventArgs(int prevFocusedRowHandle, int focusedRowHandle)
        {
            PrevFocusedRowHandle = prevFocusedRowHandle;
            FocusedRowHandle = focusedRowHandle;
        }

        /// <summary>
        /// The row focused before.
        /// </summary>
        public int PrevFocusedRowHandle { get; private set; }

        /// <summary>
        /// The row focused now.
        /// </summary>
        public int FocusedRowHandle { get; private set; }
    }

    /// <summary>
    /// Handles a focused row change.
    /// </summary>
    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);
}

namespace DevExpress.XtraGrid.Views.Grid
{
    /// <summary>
    /// The grid's table view. Row handle i is row i of the bound table's DefaultView, as the grid shows it.
    /// </summary>
    public class GridView : BaseView
    {
        private readonly GridColumnCollection vColumns = new GridColumnCollection();
        private int vFocusedRowHandle = -1;

        /// <summary>
        /// Creates an empty view.
        /// </summary>
        public GridView()
        {
            OptionsCustomization = new GridOptionsCustomization();
            OptionsView = new GridOptionsView();
        }

        /// <summary>
        /// The grid the view shows its data in.
        /// </summary>
        public GridControl GridControl { get; set; }

        /// <summary>
        /// The view's name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Customization options, kept for the designer.
        /// </summary>
        public GridOptionsCustomization OptionsCustomization { get; private set; }

        /// <summary>
        /// View options, kept for the designer.
        /// </summary>
        public GridOptionsView OptionsView { get; private set; }

        /// <summary>
        /// When editor buttons show, kept for the designer.
        /// </summary>
        public ShowButtonModeEnum ShowButtonMode { get; set; }

        /// <summary>
        /// Raised when the focused row changes, by code or by the user.
        /// </summary>
        public event FocusedRowChangedEventHandler FocusedRowChanged;

        /// <summary>
        /// Raised after the grid is given another data source.
        /// </summary>
        public event EventHandler DataSourceChanged;

        /// <summary>
        /// The columns, one per field of the bound table.
        /// </summary>
        public GridColumnCollection Columns
        {
            get
            {
                return vColumns;
            }
        }

        /// <summary>
        /// The focused row, -1 for none. A handle past the last row focuses the last row.
        /// </summary>
        public int FocusedRowHandle
        {
            get
            {
                return vFocusedRowHandle;
            }
            set
            {
                int vHandle = Clamp(value);
                if (GridControl != null)
                {
                    GridControl.MoveCurrentRow(vHandle);
                }
                ChangeFocus(vHandle);
            }
        }

        /// <summary>
        /// The row at the handle, or null when there is none.
        /// </summary>
        public DataRow GetDataRow(int rowHandle)
        {
            DataView vView = DefaultView;
            if (vView == null || rowHandle < 0 || rowHandle >= vView.Count)
            {
                return null;
            }
            return vView[rowHandle].Row;
        }

        /// <summary>
        /// Deletes the row at the handle, then focuses the row now there (or the last row) as a new focus,
        /// with -1 as the previous row, so nothing is written back into the row that moved up.
        /// </summary>
        public void DeleteRow(int rowHandle)
        {
            DataRow vRow = GetDataRow(rowHandle);
            if (vRow == null)
            {
                return;
            }
            if (GridControl != null)
            {
                GridControl.Quietly(vRow.Delete);
            }
            else
            {
                vRow.Delete();
            }
            int vPrev = vFocusedRowHandle;
            int vHandle = Clamp(vPrev);
            if (GridControl != null)
            {
                GridControl.MoveCurrentRow(vHandle);
            }
            vFocusedRowHandle = vHandle;
            if (vPrev != -1 || vHandle != -1)
            {
                OnFocusedRowChanged(-1, vHandle);
            }
        }

        private DataView DefaultView
        {
            get
            {
                if (GridControl == null || GridControl.Table == null)
                {
                    return null;
                }
                return GridControl.Table.DefaultView;
            }
        }

        private int RowCount
        {
            get
            {
                DataView vView = DefaultView;
                return vView == null ? 0 : vView.Count;
            }
        }

        private int Clamp(int handle)
        {
            int vCount = RowCount;
            if (handle < 0 || vCount == 0)
            {
                return -1;
            }
            return handle >= vCount ? vCount - 1 : handle;
        }

        private void ChangeFocus(int handle)
        {
            int vPrev = vFocusedRowHandle;
            if (vPrev == handle)
            {
                return;
            }
            vFocusedRowHandle = handle;
            OnFocusedRowChanged(vPrev, handle);
        }

        private void OnFocusedRowChanged(int prev, int handle)
        {
            FocusedRowChangedEventHandler vHandler = FocusedRowChanged;
            if (vHandler != null)
            {
                vHandler(this, new FocusedRowChangedEventArgs(prev, handle));
            }
        }

        /// <summary>
        /// Makes the grid's columns match the table's, keeping the settings of columns whose field stays.
        /// </summary>
        internal void BuildColumns(DataTable table)
        {
            if (GridControl == null)
            {
                return;
            }
            Dictionary<string, GridColumn> vOld = vColumns.TakeAll();
            GridControl.Columns.Clear();
            if (table == null)
            {
                return;
            }
            foreach (DataColumn vDataColumn in table.Columns)
            {
                GridColumn vColumn;
                if (!vOld.TryGetValue(vDataColumn.ColumnName, out vColumn))
                {
                    DataGridViewTextBoxColumn vGridColumn = new DataGridViewTextBoxColumn();
                    vGridColumn.Name = vDataColumn.ColumnName;
                    vGridColumn.DataPropertyName = vDataColumn.ColumnName;
                    vGridColumn.HeaderText = vDataColumn.ColumnName;
                    vColumn = new GridColumn(vGridColumn);
                }
                GridControl.Columns.Add(vColumn.Column);
                vColumns.Add(vDataColumn.ColumnName, vColumn);
            }
        }

        /// <summary>
        /// After a rebind: focuses the first row (-1 when empty) silently, then raises DataSourceChanged.
        /// </summary>
        internal void OnDataSourceReplaced()
        {
            vFocusedRowHandle = Clamp(0);
            GridControl.MoveCurrentRow(vFocusedRowHandle);
            EventHandler vHandler = DataSourceChanged;
            if (vHandler != null)
            {
                vHandler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Takes the row the user moved the grid's current cell to as the focused row.
        /// </summary>
        internal void OnUserMovedTo(int rowIndex)
        {
            ChangeFocus(Clamp(rowIndex));
        }
    }

    /// <summary>
    /// Customization options, kept for the designer.
    /// </summary>
    public class GridOptionsCustomization
    {
        /// <summary>
        /// Whether the user may move columns.
        /// </summary>
        public bool AllowColumnMoving { get; set; }
    }

    /// <summary>
    /// View options, kept for the designer.
    /// </summary>
    public class GridOptionsView
    {
        /// <summary>
        /// Whether the group panel shows.
        /// </summary>
        public bool ShowGroupPanel { get; set; }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    /// <summary>
    /// A grid column, shown by its DataGridView column.
    /// </summary>
    public class GridColumn
    {
        private readonly DataGridViewColumn vColumn;

        internal GridColumn(DataGridViewColumn column)
        {
            vColumn = column;
            OptionsColumn = new OptionsColumn(column);
        }

        internal DataGridViewColumn Column
        {
            get
            {
                return vColumn;
            }
        }

        /// <summary>
        /// The header text.
        /// </summary>
        public string Caption
        {
            get
            {
                return vColumn.HeaderText;
            }
            set
            {
                vColumn.HeaderText = value;
            }
        }

        /// <summary>
        /// Whether the column shows.
        /// </summary>
        public bool Visible
        {
            get
            {
                return vColumn.Visible;
            }
            set
            {
                vColumn.Visible = value;
            }
        }

        /// <summary>
        /// Column options.
        /// </summary>
        public OptionsColumn OptionsColumn { get; private set; }

        /// <summary>
        /// The editor whose FormatEditValue turns stored values into shown text.
        /// </summary>
        public RepositoryItemTextEdit ColumnEdit { get; set; }
    }

    /// <summary>
    /// Column options.
    /// </summary>
    public class OptionsColumn
    {
        private readonly DataGridViewColumn vColumn;

        internal OptionsColumn(DataGridViewColumn column)
        {
            vColumn = column;
        }

        /// <summary>
        /// Whether the user cannot edit the column's cells.
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                return vColumn.ReadOnly;
            }
            set
            {
                vColumn.ReadOnly = value;
            }
        }
    }

    /// <summary>
    /// A view's columns, looked up by field name.
    /// </summary>
    public class GridColumnCollection
    {
        private Dictionary<string, GridColumn> vColumns = new Dictionary<string, GridColumn>();

        /// <summary>
        /// The column of the field, or null when the bound table has no such field.
        /// </summary>
        public GridColumn this[string fieldName]
        {
            get
            {
                GridColumn vColumn;
                if (fieldName != null && vColumns.TryGetValue(fieldName, out vColumn))
                {
                    return vColumn;
                }
                return null;
            }
        }

        internal void Add(string fieldName, GridColumn column)
        {
            vColumns[fieldName] = column;
        }

        internal Dictionary<string, GridColumn> TakeAll()
        {
            Dictionary<string, GridColumn> vOld = vColumns;
            vColumns = new Dictionary<string, GridColumn>();
            return vOld;
        }
    }
}
