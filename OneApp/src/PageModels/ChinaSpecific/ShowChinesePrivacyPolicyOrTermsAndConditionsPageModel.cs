/*
 * Displays either the Chinese privacy policy or the terms of use, chosen by a boolean navigation
 * parameter. When the view initializes, it sets a fixed page title and loads the matching JSON
 * file from the app package. The file's "text" entry then goes into the body text view model.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.Maui.Storage;
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.ViewModels.Text;
using OneApp.Core.Extensions;
using OneApp.Core.Models.Common.Text;
using OneApp.Layouts.Archetypes.Base;
using OneApp.PageModels.ChinaSpecific;
using OneApp.Strings;

namespace OneApp.PageModels.ChinaSpecific;

[ExcludeFromCodeCoverage]
public class ShowChinesePrivacyPolicyOrTermsAndConditionsPageModel : ContentArchetypeViewModel
{
    /// <summary>
    /// The value under this key must be JSON text for a boolean ("true" or "false"). The
    /// accept-terms page passes true for privacy and false for terms.
    /// </summary>
    public const string ShowPrivacyOrTermsKey = "ShowPrivacyOrTermsKey";
    private const string PolicyPrivacyFileRoute = "Resources/ChinaSpecific/privacyPolicy.json";
    private const string TermsAndConditionsFileRoute = "Resources/ChinaSpecific/termsAndConditions.json";
    
    public BodyTextViewModel BodyTextModel { get; } = new();
    
    private readonly IAppServices _appServices;
    
    public ShowChinesePrivacyPolicyOrTermsAndConditionsPageModel(IAppServices appServices)
    {
        _appServices = appServices;
    }
    
    protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        // A missing key throws KeyNotFoundException, and a value that is not a JSON boolean throws
        // JsonException. Either error happens before any file is read.
        if (JsonSerializer.Deserialize<bool>(parameters[ShowPrivacyOrTermsKey]))
        {
            PageTitle = "隐私政策";
            await ReadJsonFileAsync(PolicyPrivacyFileRoute);
        }
        else
        {
            PageTitle = "使用条款";
            await ReadJsonFileAsync(TermsAndConditionsFileRoute);
        }
        
        await base.OnViewInitializedAsync(parameters);
    }
    
    private async Task ReadJsonFileAsync(string fileName)
    {
        try
        {
            // The path is relative to the app package, and the stream and reader are disposed when
            // the method ends.
            using var stream = await FileSystem.OpenAppPackageFileAsync(fileName); 
            using var reader = new StreamReader(stream);
        
            string jsonContent = await reader.ReadToEndAsync();
            // The file must be a flat JSON object with string values. If the content is the
            // literal null, jsonData is null and the fixed fallback text is used.
            var jsonData = JsonSerializer.Deserialize<Dictionary<string, string>>(jsonContent);
            // A non-null object without a "text" key throws from the indexer. That error reaches
            // the catch block, is logged, and is rethrown.
            var loadedText = jsonData?["text"] ?? "我們遇到了問題";
            BodyTextModel.SpanText = new FormattedText(loadedText.ReplaceBreakKeywordsWithNewLines());
        }
        catch (Exception e)
        {
            _logger.Error(e, "Failed to read json file");
            // The rethrow sends the failure out of OnViewInitializedAsync, so the base
            // initialization is skipped.
            throw;
        }
    }
}
