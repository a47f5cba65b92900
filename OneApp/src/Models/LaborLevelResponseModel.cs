using System.Collections.Generic;

namespace OneApp.Models
{
  /// <summary>
  ///  Labor level response model
  /// </summary>
  public class LaborLevelResponseModel
  {
    /// <summary>
    /// Labor levels offered when a punch prompts for them.
    /// </summary>
    public List<PunchLaborLevel> PunchLaborLevelData { get; set; }
  }
}
