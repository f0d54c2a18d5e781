/*
 * AppMessage describes a message with a title, body, target app, and published and active flags.
 * AppMessageView is an IPersistable SQLite row with an auto-increment key that records a message
 * id, title and update time.
 */
using System;
using GARDANIA.RegoCheck.Core.Models;

namespace GARDANIA.RegoCheck.Core.Models;

public class AppMessage
{
    public int Id { get; set; }
    public string AppName { get; set; }
    public string Platefomr { get; set; }
    public string Title { get; set; }
    public string MessageBody { get; set; }
    public bool IsPublished { get; set; }
    public bool IsActive { get; set; }
}

public class AppMessageView : IPersistable
{
    [SQLite.PrimaryKey, SQLite.AutoIncrement]
    public int Id { get; set; }
    public int MessageId { get; set; }
    public string Title { get; set; }
    public DateTime UpdateDate { get; set; }
}
