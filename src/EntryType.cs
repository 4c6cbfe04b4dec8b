/*
 * Byte-backed entry kinds. File is zero, and the rest run consecutively from 0x30.
 */
namespace Myapp
{
    public enum EntryType : byte
    {
        File = 0,
        FileObsolete = 0x30,
        HardLink = 0x31,
        SymLink = 0x32,
        CharDevice = 0x33,
        BlockDevice = 0x34,
        Directory = 0x35,
        Fifo = 0x36,
    }
}
