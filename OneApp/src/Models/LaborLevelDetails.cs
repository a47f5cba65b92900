/*
 * Data shapes for labor level selection: levels with their default details, the selections and
 * notes that pass to and from a details page, and the request and response for an employee's list
 * of labor level details.
 */
using System.Collections.Generic;

namespace OneApp.Models
{
    public class PunchLaborLevel
    {
        public int LLID { get; set; }
        public string LLName { get; set; }
        public int OrdinalPosition { get; set; }
        public int DefaultLLDetailID { get; set; }
        public string DefaultLLDetailDisplayName { get; set; }
    }

    public class LLDetailsModalPageData
    {
        public string Notes { get; set; }
        public List<SelectedLLDetailsModel> LaborLevelDetails { get; set; }
    }

    /// <summary>
    /// Adds a page title and a hierarchy flag to the notes and selections it inherits.
    /// </summary>
    public class LLDetailsPageModel : LLDetailsModalPageData
    {
        public bool LaborLevelHierarchyEnabled { get; set; }
        public string PageTitle { get; set; }
    }

    public class SelectedLLDetailsModel
    {
        public string LaborLevelName { get; set; }
        public int LaborLevelPosition { get; set; }
        public int LaborLevelDetailID { get; set; }
        public string LaborLevelDetailName { get; set; }
        public int LaborLevelID { get; set; }

        /// <summary>
        /// The selection starts from the level's default detail, and OrdinalPosition becomes
        /// LaborLevelPosition.
        /// </summary>
        public SelectedLLDetailsModel(PunchLaborLevel punchLaborLevel)
        {
            LaborLevelName = punchLaborLevel.LLName;
            LaborLevelPosition = punchLaborLevel.OrdinalPosition;
            LaborLevelDetailID = punchLaborLevel.DefaultLLDetailID;
            LaborLevelDetailName = punchLaborLevel.DefaultLLDetailDisplayName;
            LaborLevelID = punchLaborLevel.LLID;
        }

        /// <summary>
        /// Only the name and value are copied, so position, detail ID and labor level ID stay 0 and
        /// the entry carries display text only.
        /// </summary>
        public SelectedLLDetailsModel(DisplayLL displayLL)
        {
            LaborLevelName = displayLL.Name;
            LaborLevelDetailName = displayLL.Value;
        }
    }

    public class EmployeeLaborLevelRequestModel
    {
        public int LLID { get; set; }
        /// <summary>
        /// Selected detail IDs, sent with the labor level ID whose details are requested.
        /// </summary>
        public List<int> SelectedLLDetailIDs { get; set; }
    }

    public class EmployeeLaborLevelResponseModel
    {
        public List<EmployeeLaborLevelDetail> EmployeeLaborLevelDetails { get; set; }
    }

    public class EmployeeLaborLevelDetail
    {
        public int LLDetailID { get; set; }
        public int LLID { get; set; }
        public string LLDetailCode { get; set; }
        public string LLDetailName { get; set; }
        public string LLDetailDisplayName { get; set; }
    }

    public class DisplayLL : NameValuePair
    {
    }
}
