using System;

namespace SQLite {
    /// <summary>
    /// Flag values are combined with bitwise OR; the Protection values share bits, so they are
    /// distinct values rather than independent flags.
    /// </summary>
    [Flags]
    public enum SQLiteOpenFlags {
        ReadOnly = 1, ReadWrite = 2, Create = 4,
        NoMutex = 0x8000, FullMutex = 0x10000,
        SharedCache = 0x00020000, PrivateCache = 0x00040000,
        ProtectionComplete = 0x00100000,
        ProtectionCompleteUnlessOpen = 0x00200000,
        ProtectionCompleteUntilFirstUserAuthentication = 0x00300000,
        ProtectionNone = 0x00400000
    }

    public enum NotifyTableChangedAction {
        Insert,
        Update,
        Delete,
    }

    [Flags]
    public enum CreateFlags {
        None = 0,
        ImplicitPK = 0x1,    // create a primary key for field called 'Id' (Orm.ImplicitPkName)
        ImplicitIndex = 0x2, // create an index for fields ending in 'Id' (Orm.ImplicitIndexSuffix)
        AllImplicit = 0x3,  // do both above

        AutoIncPK = 0x4,     // force PK field to be auto inc
        FullTextSearch3 = 0x100, // create virtual table using FTS3
        FullTextSearch4 = 0x200, // create virtual table using FTS4
    }

    public enum CreateTableResult {
        Created,
        Migrated,
    }
}
