// Stand-in for the DevComponents DotNetBar control suite (namespace DevComponents.Editors.DateTimeAdv),
// written from the callers in src/: a date input that shows its Value in a DateTimePicker.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace DevComponents.Editors.DateTimeAdv
{
    /// <summary>日期输入框：保存 Value，改变时触发 ValueChanged；内嵌的 DateTimePicker 显示并编辑它。</summary>
    public class DateTimeInput : Control, ISupportInitialize
    {
        private readonly DateTimePicker picker = new DateTimePicker { Dock = DockStyle.Fill, Format = DateTimePickerFormat.Short };
        private DateTime value;

        public DateTimeInput()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            value = picker.Value;
            picker.ValueChanged += (s, e) => Value = picker.Value;
            // 鼠标进出内嵌的选择框即进出本控件
            picker.MouseEnter += (s, e) => OnMouseEnter(e);
            picker.MouseLeave += (s, e) => OnMouseLeave(e);
            Controls.Add(picker);
        }

        public event EventHandler ValueChanged;

        public DateTime Value
        {
            get { return value; }
            set
            {
                if (value == this.value)
                    return;
                this.value = value;
                if (value >= picker.MinDate && value <= picker.MaxDate)
                    picker.Value = value;
                ValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// AllowEmptyState is only stored and nothing here reads it, so the box never shows an
        /// empty value, unlike DotNetBar's DateTimeInput when it is true.
        /// </summary>
        public bool AllowEmptyState { get; set; }
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public InputButtonSettings ButtonDropDown { get; } = new InputButtonSettings();
        public string CustomFormat { get { return picker.CustomFormat; } set { picker.CustomFormat = value; } }
        public bool FocusHighlightEnabled { get; set; }
        public eDateTimePickerFormat Format
        {
            get { return picker.Format == DateTimePickerFormat.Custom ? eDateTimePickerFormat.Custom : eDateTimePickerFormat.Short; }
            set { picker.Format = value == eDateTimePickerFormat.Custom ? DateTimePickerFormat.Custom : DateTimePickerFormat.Short; }
        }
        public MonthCalendarItem MonthCalendar { get; } = new MonthCalendarItem();
        public eDotNetBarStyle Style { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    /// <summary>DateTimeInput.MonthCalendar。</summary>
    public class MonthCalendarItem
    {
        public DateTime[] AnnuallyMarkedDates { get; set; }
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public ElementStyle CommandsBackgroundStyle { get; } = new ElementStyle();
        public DateTime DisplayMonth { get; set; }
        public DateTime[] MarkedDates { get; set; }
        public DateTime[] MonthlyMarkedDates { get; set; }
        public ElementStyle NavigationBackgroundStyle { get; } = new ElementStyle();
        public bool TodayButtonVisible { get; set; }
        public DayOfWeek[] WeeklyMarkedDays { get; set; }
    }
}
