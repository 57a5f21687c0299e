// Stand-in for the grid suite's date editor, on a WinForms date picker; a change that an
// EditValueChanging handler cancels puts the old date back.
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class DateEdit : BaseEdit
    {
        private readonly RepositoryItemDateEdit m_properties;
        private DateTime m_dateTime;
        private bool m_reverting;

        public DateEdit() : this(new RepositoryItemDateEdit())
        {
        }

        internal DateEdit(RepositoryItemDateEdit properties) : base(new DateTimePicker())
        {
            m_properties = properties;
            m_dateTime = Picker.Value;
            Picker.ValueChanged += Picker_ValueChanged;
        }

        public new RepositoryItemDateEdit Properties
        {
            get { return m_properties; }
        }

        public DateTime DateTime
        {
            get { return m_dateTime; }
            set { SetDate(value); }
        }

        public override object EditValue
        {
            get { return m_dateTime; }
            set
            {
                // Null is ignored here and the old date kept; the grid suite's date editor takes
                // null as an empty value.
                if (value is DateTime)
                {
                    SetDate((DateTime)value);
                }
                else if (value != null)
                {
                    DateTime parsed;
                    if (DateTime.TryParse(value.ToString(), out parsed))
                    {
                        SetDate(parsed);
                    }
                }
            }
        }

        private DateTimePicker Picker
        {
            get { return (DateTimePicker)EditControl; }
        }

        private void SetDate(DateTime value)
        {
            bool changed = m_dateTime != value;
            m_dateTime = value;
            // A date the picker cannot show is kept as the edit value all the same.
            if (value >= Picker.MinDate && value <= Picker.MaxDate)
            {
                m_reverting = true;
                Picker.Value = value;
                m_reverting = false;
            }
            if (changed)
            {
                OnEditValueChanged();
            }
        }

        private void Picker_ValueChanged(object sender, EventArgs e)
        {
            if (m_reverting || Picker.Value == m_dateTime)
            {
                return;
            }
            if (!OnEditValueChanging(m_dateTime, Picker.Value))
            {
                m_reverting = true;
                if (m_dateTime >= Picker.MinDate && m_dateTime <= Picker.MaxDate)
                {
                    Picker.Value = m_dateTime;
                }
                m_reverting = false;
                return;
            }
            m_dateTime = Picker.Value;
            OnEditValueChanged();
        }
    }
}
