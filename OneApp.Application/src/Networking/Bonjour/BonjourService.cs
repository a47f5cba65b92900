/*
 * Models a Bonjour service by name and type, with equality and hashing based on the name alone,
 * compared case-insensitively.
 */
using System;
using OneApp.Core.Interfaces.Networking.Bonjour;

namespace OneApp.Application.Networking.Bonjour;

public class BonjourService(string serviceName, BonjourServiceType serviceType) : IEquatable<BonjourService>, IBonjourService
{
    #region Private Properties

    private readonly BonjourServiceType _serviceType = serviceType;

    #endregion

    #region Public Properties

    public string ServiceName { get; } = serviceName;

    #endregion

    #region Overrides

    public override bool Equals(object? obj)
    {
        return Equals(obj as BonjourService);
    }

    public override string ToString()
    {
        // Name and type are joined with no separator between them.
        return $"{ServiceName}{_serviceType}";
    }

    public override int GetHashCode()
    {
        // Case is ignored here to stay consistent with Equals, so "Printer" and "printer" hash
        // alike.
        return StringComparer.OrdinalIgnoreCase.GetHashCode(ServiceName);
    }
    #endregion

    #region IEquatable

    public bool Equals(BonjourService? other)
    {
        return ServiceName.Equals(other?.ServiceName, StringComparison.OrdinalIgnoreCase);
    }
    #endregion
}
