/*
 * Holds a System.Version for each platform plus a message text.
 */
using System;
using GARDANIA.RegoCheck.Core.Models;

namespace GARDANIA.RegoCheck.Core.Models;

public class AppVersion
{
    public Version IOS { get; set; }
    public Version Android { get; set; }
    public string Message { get; set; }

}
