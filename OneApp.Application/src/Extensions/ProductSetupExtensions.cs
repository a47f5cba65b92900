/*
 * Typed get and add helpers for setup parameters at three levels: the setup conductor, the
 * execution context and the task executor itself. The conductor and context overloads pass the
 * call down to their executor, and every read ends in the executor's lookup by typeof(TParameter).
 * The conductor overloads tolerate a missing executor, while the context overloads use
 * SetupTaskExecutor without a null check.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using static OneApp.Core.Models.Setup.TaskParams;

namespace OneApp.Application.Extensions;

public static partial class ProductSetupExtensions
{
    /// <summary>
    /// With no executor, the read returns null instead of throwing.
    /// </summary>
    public static TParameter? GetParameter<TParameter>(this IProductSetupConductor productSetupConductor)
        where TParameter : ProductParameter
    {
        var setupTaskExecutor = productSetupConductor.Executor;
        if (setupTaskExecutor is null)
        {
            return null;
        }

        return setupTaskExecutor.GetParameter<TParameter>();
    }

    /// <summary>
    /// With no executor, the caller's default is returned unchanged.
    /// </summary>
    public static TParameter GetParameter<TParameter>(this IProductSetupConductor productSetupConductor,
        TParameter defaultValue) where TParameter : ProductParameter
    {
        var setupTaskExecutor = productSetupConductor.Executor;
        if (setupTaskExecutor is null)
        {
            return defaultValue;
        }

        return setupTaskExecutor.GetParameter(defaultValue);
    }

    /// <summary>
    /// With no executor, the parameter is silently dropped, and a later read returns null or the
    /// default.
    /// </summary>
    public static void AddParameter<TParameter>(this IProductSetupConductor productSetupConductor,
        TParameter parameter) where TParameter : ProductParameter
    {
        var setupTaskExecutor = productSetupConductor.Executor;
        if (setupTaskExecutor is null)
        {
            return;
        }

        setupTaskExecutor.AddParameter(parameter);
    }

    public static TParameter? GetParameter<TParameter>(this SetupExecutionContext setupExecutionContext)
        where TParameter : ProductParameter
    {
        return setupExecutionContext.SetupTaskExecutor.GetParameter<TParameter>();
    }

    public static TParameter GetParameter<TParameter>(this SetupExecutionContext setupExecutionContext,
        TParameter defaultValue) where TParameter : ProductParameter
    {
        return setupExecutionContext.SetupTaskExecutor.GetParameter(defaultValue);
    }

    public static void AddParameter<TParameter>(this SetupExecutionContext setupExecutionContext,
        TParameter parameter) where TParameter : ProductParameter
    {
        setupExecutionContext.SetupTaskExecutor.AddParameter(parameter);
    }

    public static TParameter? GetParameter<TParameter>(this ISetupTaskExecutor setupTaskExecutor)
        where TParameter : ProductParameter
    {
        // The looked-up object is cast to TParameter, so a stored object of another type under
        // that key would throw InvalidCastException rather than yield null.
        return (TParameter?)setupTaskExecutor.GetParameter(typeof(TParameter));
    }

    /// <summary>
    /// The default is returned when no parameter of the requested type was added.
    /// </summary>
    public static TParameter GetParameter<TParameter>(this ISetupTaskExecutor setupTaskExecutor, TParameter defaultValue)
        where TParameter : ProductParameter
    {
        return setupTaskExecutor.GetParameter<TParameter>() ?? defaultValue;
    }

    public static void AddParameter<TParameter>(this ISetupTaskExecutor setupTaskExecutor, TParameter parameter)
        where TParameter : ProductParameter
    {
        setupTaskExecutor.AddParameter(parameter);
    }
}
