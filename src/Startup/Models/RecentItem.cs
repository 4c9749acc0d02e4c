/*
 * Records an item opened recently: id, view keyword, name, pin state, last activation time and the
 * time group it sorts into. CalculateTimeSort picks Pinned, ThisWeek, ThisMonth or Older from the
 * pin state and the age of the last activation. Pin toggles the pin and recomputes the group,
 * while Update only refreshes the time, so the group must be recomputed afterwards. Name is
 * excluded from JSON, so a deserialized item has a null name until set.
 */
using GALMEZA.UI.Wpf.Models.Startup;
using Newtonsoft.Json;
using Prism.Mvvm;
using System;

namespace GALMEZA.UI.Wpf.Startup.Models
{
    /// <summary>
    ///     Represents application recent item.
    /// </summary>
    public class RecentItem : BindableBase
    {
        #region -------------------- FIELDS/PROPERTIES --------------------

        public int Id { get; set; }

        public RecentItemSort RecentItemSort { get; set; }

        [JsonIgnore]
        public string Name
        {
            get => _name;
            set => SetProperty(ref _name, value);
        }

        public bool IsPinned
        {
            get => _isPinned;
            set => SetProperty(ref _isPinned, value);
        }

        private string _name;
        private bool _isPinned;

        public string ViewKeyword { get; set; }
        public DateTime LastActivationTime { get; set; }

        #endregion
        
        #region -------------------- CONSTRUCTORS --------------------

        public RecentItem()
        {
        }

        /// <summary>
        ///     Initializes a new instance of our <see cref="RecentItem"/> class.
        /// </summary>
        /// <param name="viewKeyword">visual keyword associated with this recent item.</param>
        /// <param name="name">name of item.</param>
        public RecentItem(int id, string viewKeyword, string name)
        {
            if (viewKeyword == null)
                throw new ArgumentNullException(nameof(viewKeyword));

            if (string.IsNullOrWhiteSpace(name))
                throw new ArgumentException($"'{nameof(name)}' cannot be null or whitespace.", nameof(name));

            Id = id;
            IsPinned = false;
            Name = name;
            // Starts in ThisWeek, which fits an activation time of now.
            RecentItemSort = RecentItemSort.ThisWeek;
            ViewKeyword = viewKeyword;
            LastActivationTime = DateTime.Now;
        }

        #endregion

        #region -------------------- METHODS --------------------

        public void Pin()
        {
            IsPinned = !IsPinned;
            CalculateTimeSort(DateTime.Now);
        }

        public void Update()
        {
            LastActivationTime = DateTime.Now;
        }

        //Determines what time section this recent item belongs to.
        public void CalculateTimeSort(DateTime now)
        {
            if (IsPinned)
            {
                RecentItemSort = RecentItemSort.Pinned;
                return;
            }

            var diff = now.Subtract(LastActivationTime);
            // The length of now's month, 28 to 31 days, sets the cut-off for Older.
            var daysInMonth = DateTime.DaysInMonth(now.Year, now.Month);

            // Example in a 30-day month: 7.5 days old gives Days 7, so ThisWeek; 20 days gives
            // ThisMonth; 30.5 days exceeds 30 in TotalDays, so Older.
            if (diff.TotalDays > daysInMonth)
                RecentItemSort = RecentItemSort.Older;
            else if (diff.Days <= 7)
                RecentItemSort = RecentItemSort.ThisWeek;
            else if (diff.Days <= daysInMonth)
                RecentItemSort = RecentItemSort.ThisMonth;
        }

        public override string ToString() => Name;

        public bool Matches(int id, string viewKeyword)
        {
            // Both id and view keyword must be equal; string Equals here compares ordinally and
            // case-sensitively.
            return Id.Equals(id) && ViewKeyword.Equals(viewKeyword);
        }

        #endregion
    }
}
