/*
 * Defines the nested shape that EmployeeHomeRepository reads from the employee home endpoint
 * inside AppResult<T>. It holds a status board with shift and punch details, break and lunch
 * permissions, prompt settings, the transfer flag and the next punch type. The default Json.NET
 * serializer in RestClient matches these property names against the JSON fields.
 */
using System;
using System.Collections.Generic;

namespace OneApp.Models
{
  public class EmployeeHomeResponseModel
  {
    public string EmployeeFullName { get; set; }

    public StatusBoardModel StatusBoardModel { get; set; }

    public BreakLunchAvailabilityModel BreakLunchAvailability { get; set; }

    public LLPromptsModel LLPrompts { get; set; }

    public bool IsHideTransfer { get; set; }

    public PunchRequestModel.TransactionTypes NextLogicalPunch { get; set; }
  }

  public class StatusBoardModel
  {
    public double LastWorkedDurationSeconds { get; set; }
    public ShiftInfo ShiftInfo { get; set; }
    public DateTime TransactionUTCDateTime { get; set; }
    public CurrentPunchDetailModel CurrentPunchDetails { get; set; }
    public StatusTypes WorkStatus { get; set; }
    /// <summary>
    /// With default Json.NET settings these members travel as the numbers 0 to 4 in declaration
    /// order, so reordering them changes the meaning of received values.
    /// </summary>
    public enum StatusTypes { Absent, Working, Out, AtLunch, OnBreak }
  }

  public class CurrentPunchDetailModel
  {
    public List<DisplayLL> LaborLevels { get; set; }
    public string EmpNotes { get; set; }
  }

  public class ShiftInfo
  {
    public string CurrentShiftHeaderText { get; set; }
    public bool IsWorkShift { get; set; }
    public int TotalWorkHours { get; set; }
  }

  public class BreakLunchAvailabilityModel
  {
    public bool StartLunchAllowed { get; set; }
    public bool EndLunchAllowed { get; set; }
    public bool StartBreakAllowed { get; set; }
    public bool EndBreakAllowed { get; set; }
  }

  public class LLPromptsModel
  {
    public bool PunchLLPromptEnabled { get; set; }
    public List<PunchRequestModel.TransactionTypes> LLPromptEnabledTransactionTypes { get; set; }
    public bool ClockOutNotesPromptEnabled { get; set; }
    public bool ImpliedHierarchyEnabled { get; set; }
  }
}
