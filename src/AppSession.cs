/*
 * Holds one tool's settings and run state as plain settable properties, which FrmWithCallBack
 * writes to JSON and reads back whole. Strings and lists start empty rather than null, so a new
 * session can be read at once. Numbers, flags and LastUpdate start at their type defaults.
 */
using System;
using System.Collections.Generic;

namespace Obsalin.Shared
{
    /// <summary>A tool's state and settings, saved between runs.</summary>
    public class AppSession
    {
        public AppSettings Cfg { get; set; } = new AppSettings();
        public DateTime LastUpdate { get; set; }
        public string LastProcess { get; set; } = "";
        public List<LeadTarget> Targets { get; set; } = new List<LeadTarget>();
        public int TargetLimit { get; set; }
        public string SearchKeyword { get; set; } = "";
        public int Page { get; set; }
        public int ScrollKe { get; set; }
        public bool IsDebug { get; set; }
        public bool IsLoadImage { get; set; }
        public string Category { get; set; } = "";
        /// <summary>
        /// After a run with the first list checked, the tool-form tests expect "1" as the first id
        /// here.
        /// </summary>
        public List<string> ListIds { get; set; } = new List<string>();
        public List<string> ListIdsStr { get; set; } = new List<string>();
        public bool IsProcessing { get; set; }
        public bool IsStopScroll { get; set; }
        public int JmlInsert { get; set; }
        public int JmlUpdate { get; set; }
        public int JmlIgnored { get; set; }
    }
}
