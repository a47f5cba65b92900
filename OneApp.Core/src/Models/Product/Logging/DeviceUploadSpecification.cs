/*
 * Describes where and how to send an upload: upload URI, method text, completion URI and headers,
 * under a Guid id.
 */
using System;
using System.Collections.Generic;

namespace OneApp.Core.Models.Product.Logging;

public class DeviceUploadSpecification
{
    public Guid Id { get; set; }

    public string UploadUri { get; set; }

    public string UploadMethod { get; set; }

    public string UploadCompletionUri { get; set; }

    public Dictionary<string, string> UploadHeaders { get; set; }
}
