// Stand-in for the grid suite's date editor settings.
using DevExpress.Utils;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemDateEdit : RepositoryItemButtonEdit
    {
        private readonly RepositoryItemTimeEdit m_calendarTimeProperties = new RepositoryItemTimeEdit();

        public RepositoryItemDateEdit()
        {
            AllowNullInput = DefaultBoolean.Default;
            ShowClear = true;
        }

        public DefaultBoolean AllowNullInput { get; set; }

        public RepositoryItemTimeEdit CalendarTimeProperties
        {
            get { return m_calendarTimeProperties; }
        }

        public bool ShowClear { get; set; }

        /// <summary>
        /// The editor made here ignores AllowNullInput, ShowClear and CalendarTimeProperties; the
        /// grid suite's date editor honours them.
        /// </summary>
        public override BaseEdit CreateEditor()
        {
            return new DateEdit(this);
        }
    }
}
