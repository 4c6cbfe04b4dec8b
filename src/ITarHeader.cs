/*
 * Properties of one archive entry header: name, mode, owner and group ids and names, size,
 * modification time, kind, and a read-only header size.
 */
using System;

namespace Myapp
{
    public interface ITarHeader
    {
        string FileName { get; set; }
        int Mode { get; set; }
        int UserId { get; set; }
        string UserName { get; set; }
        int GroupId { get; set; }
        string GroupName { get; set; }
        long SizeInBytes { get; set; }
        DateTime LastModification { get; set; }
        int HeaderSize { get; }
        EntryType EntryType { get; set; }
    }

}
