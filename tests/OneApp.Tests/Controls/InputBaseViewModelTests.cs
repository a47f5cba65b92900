using OneApp.Controls.ViewModels.FormField;
using Xunit;

namespace OneApp.Tests.Controls;

public class InputBaseViewModelTests
{
    [Fact]
    public void EditRunsTheValidatorBeforeReportingTheChange()
    {
        var input = new InputBaseViewModel { Value = "old" };
        input.Validator = value => Task.FromResult(!string.IsNullOrEmpty(value));
        bool? validWhenReported = null;
        InputEventArgs? reported = null;
        input.ValueChanged += (_, e) => { reported = e; validWhenReported = input.IsValid; };

        input.Value = string.Empty;

        Assert.Equal("old", reported?.OldValue);
        Assert.Equal(string.Empty, reported?.NewValue);
        Assert.False(validWhenReported);
    }

    [Fact]
    public void TouchingAnInvalidFieldReannouncesItsValidity()
    {
        var input = new InputBaseViewModel { Validator = _ => Task.FromResult(false) };
        var announced = 0;
        input.IsValidChanged += (_, _) => announced++;

        input.IsTouched = true;

        Assert.False(input.IsValid);
        Assert.Equal(1, announced);
    }
}
