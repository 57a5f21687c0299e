// Stand-in for the grid suite's combo box editor, on a WinForms combo box filled from its settings.
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class ComboBoxEdit : BaseEdit
    {
        private readonly RepositoryItemComboBox m_properties;

        public ComboBoxEdit() : this(new RepositoryItemComboBox())
        {
        }

        internal ComboBoxEdit(RepositoryItemComboBox properties) : base(new ComboBox())
        {
            m_properties = properties;
            ComboBox box = (ComboBox)EditControl;
            box.DropDownStyle = properties.TextEditStyle == TextEditStyles.Standard ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
            // The choices are copied once here, so later changes to Properties.Items never reach
            // the list, unlike the grid suite, whose drop-down shows them.
            foreach (object item in properties.Items)
            {
                box.Items.Add(item);
            }
            // No EditValueChanging is raised here before a pick or a typed change, unlike the grid
            // suite.
            box.SelectedIndexChanged += delegate { OnEditValueChanged(); };
            box.TextUpdate += delegate { OnEditValueChanged(); };
        }

        public new RepositoryItemComboBox Properties
        {
            get { return m_properties; }
        }

        public override object EditValue
        {
            get
            {
                ComboBox box = (ComboBox)EditControl;
                return box.SelectedItem ?? (box.DropDownStyle == ComboBoxStyle.DropDownList ? null : box.Text);
            }
            set
            {
                ComboBox box = (ComboBox)EditControl;
                if (value != null && box.DropDownStyle == ComboBoxStyle.DropDownList && !box.Items.Contains(value))
                {
                    // The cell's current value stays choosable even where the list lacks it.
                    box.Items.Insert(0, value);
                }
                if (box.DropDownStyle == ComboBoxStyle.DropDownList)
                {
                    box.SelectedItem = value;
                }
                else
                {
                    box.Text = value == null ? string.Empty : value.ToString();
                }
            }
        }
    }
}
