// Stand-in for DevExpress XtraEditors controls: plain Windows Forms controls with only the members MainForm uses.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// A panel whose border is given as a DevExpress border style.
    /// </summary>
    public class PanelControl : Panel, ISupportInitialize
    {
        private BorderStyles vBorderStyle;

        /// <summary>
        /// Creates the panel with its appearance bound to it.
        /// </summary>
        public PanelControl()
        {
            Appearance = new AppearanceObject(this);
        }

        /// <summary>
        /// The border; NoBorder draws none.
        /// </summary>
        public new BorderStyles BorderStyle
        {
            get
            {
                return vBorderStyle;
            }
            set
            {
                vBorderStyle = value;
                base.BorderStyle = System.Windows.Forms.BorderStyle.None;
            }
        }

        /// <summary>
        /// The panel's colours.
        /// </summary>
        public AppearanceObject Appearance { get; private set; }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    /// <summary>
    /// The back colour of a control, applied when Options.UseBackColor is set.
    /// </summary>
    public class AppearanceObject
    {
        private readonly Control vOwner;
        private Color vBackColor;

        internal AppearanceObject(Control owner)
        {
            vOwner = owner;
            Options = new AppearanceOptions(this);
        }

        /// <summary>
        /// The back colour to use.
        /// </summary>
        public Color BackColor
        {
            get
            {
                return vBackColor;
            }
            set
            {
                vBackColor = value;
                Apply();
            }
        }

        /// <summary>
        /// Which of the colours are used.
        /// </summary>
        public AppearanceOptions Options { get; private set; }

        internal void Apply()
        {
            if (Options.UseBackColor)
            {
                vOwner.BackColor = vBackColor;
            }
        }
    }

    /// <summary>
    /// Switches the colours of an AppearanceObject on.
    /// </summary>
    public class AppearanceOptions
    {
        private readonly AppearanceObject vOwner;
        private bool vUseBackColor;

        internal AppearanceOptions(AppearanceObject owner)
        {
            vOwner = owner;
        }

        /// <summary>
        /// Whether BackColor is applied to the control.
        /// </summary>
        public bool UseBackColor
        {
            get
            {
                return vUseBackColor;
            }
            set
            {
                vUseBackColor = value;
                vOwner.Apply();
            }
        }
    }

    /// <summary>
    /// A captioned group box; Text is the caption.
    /// </summary>
    public class GroupControl : GroupBox, ISupportInitialize
    {
        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    /// <summary>
    /// A label that sizes itself to its text, so labels laid out empty still show what is set later.
    /// </summary>
    public class LabelControl : Label
    {
        /// <summary>
        /// Creates an auto-sized label.
        /// </summary>
        public LabelControl()
        {
            AutoSize = true;
        }
    }

    /// <summary>
    /// A push button.
    /// </summary>
    public class SimpleButton : Button
    {
    }

    /// <summary>
    /// A splitter between docked controls.
    /// </summary>
    public class SplitterControl : Splitter
    {
    }

    /// <summary>
    /// A single-line text box.
    /// </summary>
    public class TextEdit : TextBox
    {
        private readonly RepositoryItemTextEdit vProperties = new RepositoryItemTextEdit();

        /// <summary>
        /// The editor's settings.
        /// </summary>
        public RepositoryItemTextEdit Properties
        {
            get
            {
                return vProperties;
            }
        }
    }

    /// <summary>
    /// A check box whose caption is Properties.Caption.
    /// </summary>
    public class CheckEdit : CheckBox
    {
        private readonly RepositoryItemCheckEdit vProperties;

        /// <summary>
        /// Creates the check box with its settings bound to it.
        /// </summary>
        public CheckEdit()
        {
            vProperties = new RepositoryItemCheckEdit(this);
        }

        /// <summary>
        /// The editor's settings.
        /// </summary>
        public RepositoryItemCheckEdit Properties
        {
            get
            {
                return vProperties;
            }
        }
    }

    /// <summary>
    /// A combo box whose text may be any text, not only one of its items. SelectedIndexChanged and
    /// SelectedValueChanged are raised once each when the selected index changes through SelectedIndex
    /// or the user's pick, and not when Text or EditValue is set by code.
    /// </summary>
    public class ComboBoxEdit : ComboBox
    {
        private readonly RepositoryItemComboBox vProperties;
        private int vSettingText;

        /// <summary>
        /// Creates an editable combo box.
        /// </summary>
        public ComboBoxEdit()
        {
            vProperties = new RepositoryItemComboBox(this);
            DropDownStyle = ComboBoxStyle.DropDown;
        }

        /// <summary>
        /// The editor's settings and items.
        /// </summary>
        public RepositoryItemComboBox Properties
        {
            get
            {
                return vProperties;
            }
        }

        /// <summary>
        /// The edited value, held as the text.
        /// </summary>
        public object EditValue
        {
            get
            {
                return Text;
            }
            set
            {
                Text = value == null ? "" : value.ToString();
            }
        }

        /// <summary>
        /// The shown text. Setting it selects the item with that text, or no item (-1) when none has it,
        /// without raising the selection events.
        /// </summary>
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                string vText = value ?? "";
                vSettingText++;
                try
                {
                    base.Text = vText;
                    if (FindStringExact(vText) < 0 && base.SelectedIndex != -1)
                    {
                        base.SelectedIndex = -1;
                        base.Text = vText;
                    }
                }
                finally
                {
                    vSettingText--;
                }
            }
        }

        /// <summary>
        /// The selected item's index, -1 for none. An index outside -1 .. Items.Count - 1 is ignored.
        /// </summary>
        public new int SelectedIndex
        {
            get
            {
                return base.SelectedIndex;
            }
            set
            {
                if (value < -1 || value >= Items.Count)
                {
                    return;
                }
                base.SelectedIndex = value;
            }
        }

        /// <inheritdoc />
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            if (vSettingText == 0)
            {
                base.OnSelectedIndexChanged(e);
            }
        }

        /// <inheritdoc />
        protected override void OnSelectedValueChanged(EventArgs e)
        {
            if (vSettingText == 0)
            {
                base.OnSelectedValueChanged(e);
            }
        }

        /// <summary>
        /// Blocks typed characters when Properties.TextEditStyle is DisableTextEditor.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (vProperties.TextEditStyle == TextEditStyles.DisableTextEditor)
            {
                e.Handled = true;
            }
            base.OnKeyPress(e);
        }

        /// <summary>
        /// Lets the form's handlers see the key, then blocks Delete when typing is disabled.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (vProperties.TextEditStyle == TextEditStyles.DisableTextEditor && e.KeyCode == Keys.Delete)
            {
                e.Handled = true;
            }
        }
    }

    /// <summary>
    /// Shows messages.
    /// </summary>
    public static class XtraMessageBox
    {
        /// <summary>
        /// Shows the text in a message box.
        /// </summary>
        public static DialogResult Show(string text)
        {
            return MessageBox.Show(text);
        }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    /// <summary>
    /// The kinds of editor button.
    /// </summary>
    public enum ButtonPredefines
    {
        /// <summary>The drop-down arrow.</summary>
        Combo
    }

    /// <summary>
    /// Whether the user may type into an editor.
    /// </summary>
    public enum TextEditStyles
    {
        /// <summary>Typing allowed.</summary>
        Standard,
        /// <summary>Only picking from the list.</summary>
        DisableTextEditor
    }

    /// <summary>
    /// Border styles.
    /// </summary>
    public enum BorderStyles
    {
        /// <summary>No border.</summary>
        NoBorder
    }

    /// <summary>
    /// A button of an editor, kept for the designer; the combo box draws its own arrow.
    /// </summary>
    public class EditorButton
    {
        /// <summary>
        /// Creates a button of the given kind.
        /// </summary>
        public EditorButton(ButtonPredefines kind)
        {
            Kind = kind;
        }

        /// <summary>
        /// The button's kind.
        /// </summary>
        public ButtonPredefines Kind { get; private set; }
    }

    /// <summary>
    /// A value to convert for display; handlers replace Value.
    /// </summary>
    public class ConvertEditValueEventArgs : EventArgs
    {
        /// <summary>
        /// Creates the arguments for the value.
        /// </summary>
        public ConvertEditValueEventArgs(object value)
        {
            Value = value;
        }

        /// <summary>
        /// The value; on return, the value to show.
        /// </summary>
        public object Value { get; set; }
    }

    /// <summary>
    /// Handles a value conversion.
    /// </summary>
    public delegate void ConvertEditValueEventHandler(object sender, ConvertEditValueEventArgs e);
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>
    /// Editor settings; InitializeComponent brackets them with BeginInit/EndInit.
    /// </summary>
    public abstract class RepositoryItem : ISupportInitialize
    {
        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    /// <summary>
    /// Text editor settings; as a grid column's editor, FormatEditValue turns stored values into shown text.
    /// </summary>
    public class RepositoryItemTextEdit : RepositoryItem
    {
        /// <summary>
        /// Raised for each value shown; a handler may replace e.Value with the text to show.
        /// </summary>
        public event ConvertEditValueEventHandler FormatEditValue;

        internal object FormatValue(object value)
        {
            ConvertEditValueEventHandler vHandler = FormatEditValue;
            if (vHandler == null)
            {
                return value;
            }
            ConvertEditValueEventArgs vArgs = new ConvertEditValueEventArgs(value);
            vHandler(this, vArgs);
            return vArgs.Value;
        }
    }

    /// <summary>
    /// Check box settings; Caption is the check box text.
    /// </summary>
    public class RepositoryItemCheckEdit : RepositoryItem
    {
        private readonly CheckEdit vOwner;

        internal RepositoryItemCheckEdit(CheckEdit owner)
        {
            vOwner = owner;
        }

        /// <summary>
        /// The text beside the box.
        /// </summary>
        public string Caption
        {
            get
            {
                return vOwner.Text;
            }
            set
            {
                vOwner.Text = value;
            }
        }
    }

    /// <summary>
    /// Combo box settings: its items, buttons and whether typing is allowed.
    /// </summary>
    public class RepositoryItemComboBox : RepositoryItem
    {
        private readonly ComboBoxEdit vOwner;
        private readonly List<EditorButton> vButtons = new List<EditorButton>();

        internal RepositoryItemComboBox(ComboBoxEdit owner)
        {
            vOwner = owner;
        }

        /// <summary>
        /// The editor's buttons, kept for the designer.
        /// </summary>
        public List<EditorButton> Buttons
        {
            get
            {
                return vButtons;
            }
        }

        /// <summary>
        /// The combo box's items.
        /// </summary>
        public ComboBox.ObjectCollection Items
        {
            get
            {
                return vOwner.Items;
            }
        }

        /// <summary>
        /// Standard allows typing; DisableTextEditor allows only picking an item.
        /// </summary>
        public TextEditStyles TextEditStyle { get; set; }
    }
}
