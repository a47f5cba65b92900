/*
 * Sets up the global exception handler while the MAUI app is being built and returns the builder
 * so calls can be chained.
 */
namespace OneApp.Extensions;

public static class GlobalExceptionHandlerAppBuilderExtensions
{
    public static MauiAppBuilder UseGlobalExceptionHandler(this MauiAppBuilder builder)
    {
        GlobalExceptionHandler.Initialize();
        return builder;
    }
}
