using OneApp.Core.Extensions;
using OneApp.Core.Models.Product.ListeningPosition;
using Xunit;

namespace OneApp.Tests.Core;

public class SpeakerGroupRoleExtensionsTests
{
    [Fact]
    public void InternalRolesSurviveTheRoundTripThroughTheirInternalName()
    {
        foreach (var role in SpeakerGroupRoleExtensions.GetInternalRoles())
        {
            Assert.Equal(role, SpeakerGroupRoleExtensions.Convert(SpeakerGroupRoleExtensions.Convert(role)));
        }
    }

    [Fact]
    public void SubwooferAliasesAndUnknownNamesAreParsed()
    {
        Assert.Equal(SpeakerGroupMemberRole.SubLeft, SpeakerGroupRoleExtensions.Convert("SubwooferLeft"));
        Assert.Equal(SpeakerGroupMemberRole.SubLeft, SpeakerGroupRoleExtensions.Convert("LeftSubwoofer"));
        Assert.Equal(SpeakerGroupMemberRole.None, SpeakerGroupRoleExtensions.Convert("Sideways"));
    }

    [Fact]
    public void MissingRoleReadsAsNoneOrDash()
    {
        Assert.Equal("None", ((SpeakerGroupMemberRole?)null).ToRoleString());
        Assert.Equal("-", SpeakerGroupMemberRole.None.ToRoleString(noneNotAsText: true));
    }
}
