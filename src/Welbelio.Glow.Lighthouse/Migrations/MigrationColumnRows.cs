// Positional column holders of the migrations (dbAppData and the others): CreateTable(columns: table => new X<...>(...))
// makes EF Core read the column names from the properties of the returned object, so each property below is named
// after its column. Where the migrations give a slot no name (the same shape serves tables whose other columns differ),
// the property is ColumnN, N being its position.

#nullable disable

/// <summary>Columns of an AppCacheTags table: Id, CacheId, Key, Value, in table order.</summary>
public sealed class BuilderTuple4<T1, T2, T3, T4>
{
    public BuilderTuple4(T1 @id, T2 @cacheId, T3 @key, T4 @value)
    {
        Id = @id;
        CacheId = @cacheId;
        Key = @key;
        Value = @value;
    }

    public T1 Id { get; }
    public T2 CacheId { get; }
    public T3 Key { get; }
    public T4 Value { get; }
}

/// <summary>Columns of an AppJobQueues table (10 columns; key Id), in table order.</summary>
public sealed class ColumnBuilderTuple<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10>
{
    public ColumnBuilderTuple(T1 @id, T2 @column2, T3 @column3, T4 @column4, T5 @column5, T6 @column6, T7 @column7, T8 @column8, T9 @column9, T10 @column10)
    {
        Id = @id;
        Column2 = @column2;
        Column3 = @column3;
        Column4 = @column4;
        Column5 = @column5;
        Column6 = @column6;
        Column7 = @column7;
        Column8 = @column8;
        Column9 = @column9;
        Column10 = @column10;
    }

    public T1 Id { get; }
    public T2 Column2 { get; }
    public T3 Column3 { get; }
    public T4 Column4 { get; }
    public T5 Column5 { get; }
    public T6 Column6 { get; }
    public T7 Column7 { get; }
    public T8 Column8 { get; }
    public T9 Column9 { get; }
    public T10 Column10 { get; }
}

/// <summary>Columns of an AppFSMMachines table (24 columns; key Id, foreign key BucketId), in table order.</summary>
public sealed class ColumnBuilderTuple2<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16, T17, T18, T19, T20, T21, T22, T23, T24>
{
    public ColumnBuilderTuple2(T1 @id, T2 @bucketId, T3 @column3, T4 @column4, T5 @column5, T6 @column6, T7 @column7, T8 @column8, T9 @column9, T10 @column10, T11 @column11, T12 @column12, T13 @column13, T14 @column14, T15 @column15, T16 @column16, T17 @column17, T18 @column18, T19 @column19, T20 @column20, T21 @column21, T22 @column22, T23 @column23, T24 @column24)
    {
        Id = @id;
        BucketId = @bucketId;
        Column3 = @column3;
        Column4 = @column4;
        Column5 = @column5;
        Column6 = @column6;
        Column7 = @column7;
        Column8 = @column8;
        Column9 = @column9;
        Column10 = @column10;
        Column11 = @column11;
        Column12 = @column12;
        Column13 = @column13;
        Column14 = @column14;
        Column15 = @column15;
        Column16 = @column16;
        Column17 = @column17;
        Column18 = @column18;
        Column19 = @column19;
        Column20 = @column20;
        Column21 = @column21;
        Column22 = @column22;
        Column23 = @column23;
        Column24 = @column24;
    }

    public T1 Id { get; }
    public T2 BucketId { get; }
    public T3 Column3 { get; }
    public T4 Column4 { get; }
    public T5 Column5 { get; }
    public T6 Column6 { get; }
    public T7 Column7 { get; }
    public T8 Column8 { get; }
    public T9 Column9 { get; }
    public T10 Column10 { get; }
    public T11 Column11 { get; }
    public T12 Column12 { get; }
    public T13 Column13 { get; }
    public T14 Column14 { get; }
    public T15 Column15 { get; }
    public T16 Column16 { get; }
    public T17 Column17 { get; }
    public T18 Column18 { get; }
    public T19 Column19 { get; }
    public T20 Column20 { get; }
    public T21 Column21 { get; }
    public T22 Column22 { get; }
    public T23 Column23 { get; }
    public T24 Column24 { get; }
}

/// <summary>Columns of an AppCacheEntryTag row and its composite key: CacheEntryId, CacheTagId, in table order.</summary>
public sealed class EntryTagKey<T1, T2>
{
    public EntryTagKey(T1 @cacheEntryId, T2 @cacheTagId)
    {
        CacheEntryId = @cacheEntryId;
        CacheTagId = @cacheTagId;
    }

    public T1 CacheEntryId { get; }
    public T2 CacheTagId { get; }
}

/// <summary>Columns of the composite key of an AppJobTag table: JobId, TagId, in table order.</summary>
public sealed class JobTagKey<T1, T2>
{
    public JobTagKey(T1 @jobId, T2 @tagId)
    {
        JobId = @jobId;
        TagId = @tagId;
    }

    public T1 JobId { get; }
    public T2 TagId { get; }
}

/// <summary>Columns of an AppFSMMachineStates table (18 columns; key Id, foreign key FSMId), in table order.</summary>
public sealed class MachineStateRow<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16, T17, T18>
{
    public MachineStateRow(T1 @id, T2 @fSMId, T3 @column3, T4 @column4, T5 @column5, T6 @column6, T7 @column7, T8 @column8, T9 @column9, T10 @column10, T11 @column11, T12 @column12, T13 @column13, T14 @column14, T15 @column15, T16 @column16, T17 @column17, T18 @column18)
    {
        Id = @id;
        FSMId = @fSMId;
        Column3 = @column3;
        Column4 = @column4;
        Column5 = @column5;
        Column6 = @column6;
        Column7 = @column7;
        Column8 = @column8;
        Column9 = @column9;
        Column10 = @column10;
        Column11 = @column11;
        Column12 = @column12;
        Column13 = @column13;
        Column14 = @column14;
        Column15 = @column15;
        Column16 = @column16;
        Column17 = @column17;
        Column18 = @column18;
    }

    public T1 Id { get; }
    public T2 FSMId { get; }
    public T3 Column3 { get; }
    public T4 Column4 { get; }
    public T5 Column5 { get; }
    public T6 Column6 { get; }
    public T7 Column7 { get; }
    public T8 Column8 { get; }
    public T9 Column9 { get; }
    public T10 Column10 { get; }
    public T11 Column11 { get; }
    public T12 Column12 { get; }
    public T13 Column13 { get; }
    public T14 Column14 { get; }
    public T15 Column15 { get; }
    public T16 Column16 { get; }
    public T17 Column17 { get; }
    public T18 Column18 { get; }
}

/// <summary>Columns of the composite key of an AppFSMMachineTag table: FSMId, TagId, in table order.</summary>
public sealed class MachineTagKey<T1, T2>
{
    public MachineTagKey(T1 @fSMId, T2 @tagId)
    {
        FSMId = @fSMId;
        TagId = @tagId;
    }

    public T1 FSMId { get; }
    public T2 TagId { get; }
}

/// <summary>Columns of an AppFSMMachineTag table: FSMId, TagId, Value, in table order.</summary>
public sealed class MachineTagRow<T1, T2, T3>
{
    public MachineTagRow(T1 @fSMId, T2 @tagId, T3 @value)
    {
        FSMId = @fSMId;
        TagId = @tagId;
        Value = @value;
    }

    public T1 FSMId { get; }
    public T2 TagId { get; }
    public T3 Value { get; }
}

/// <summary>Columns of an AppFSMBucketTags table (4 columns; key Id, foreign key BucketId), in table order.</summary>
public sealed class OperationBuilderQuad<T1, T2, T3, T4>
{
    public OperationBuilderQuad(T1 @id, T2 @bucketId, T3 @column3, T4 @column4)
    {
        Id = @id;
        BucketId = @bucketId;
        Column3 = @column3;
        Column4 = @column4;
    }

    public T1 Id { get; }
    public T2 BucketId { get; }
    public T3 Column3 { get; }
    public T4 Column4 { get; }
}

/// <summary>Columns of an AppJobQueueTags table: id, queue id, first text, second text, in table order.</summary>
public sealed class OperationBuilderQuad2<T1, T2, T3, T4>
{
    public OperationBuilderQuad2(T1 @id, T2 @queueId, T3 @column3, T4 @column4)
    {
        Id = @id;
        QueueId = @queueId;
        Column3 = @column3;
        Column4 = @column4;
    }

    public T1 Id { get; }
    public T2 QueueId { get; }
    public T3 Column3 { get; }
    public T4 Column4 { get; }
}

/// <summary>Columns of an AppJobTag table: JobId, TagId, Value, in table order.</summary>
public sealed class OperationBuilderTriple<T1, T2, T3>
{
    public OperationBuilderTriple(T1 @jobId, T2 @tagId, T3 @value)
    {
        JobId = @jobId;
        TagId = @tagId;
        Value = @value;
    }

    public T1 JobId { get; }
    public T2 TagId { get; }
    public T3 Value { get; }
}

/// <summary>Columns of an AppCaches table: Id, KEY, VALUE, iat, exp, exp_time, now, in table order.</summary>
public sealed class OperationBuilderTuple<T1, T2, T3, T4, T5, T6, T7>
{
    public OperationBuilderTuple(T1 @id, T2 @kEY, T3 @vALUE, T4 @iat, T5 @exp, T6 @exp_time, T7 @now)
    {
        Id = @id;
        KEY = @kEY;
        VALUE = @vALUE;
        iat = @iat;
        exp = @exp;
        exp_time = @exp_time;
        now = @now;
    }

    public T1 Id { get; }
    public T2 KEY { get; }
    public T3 VALUE { get; }
    public T4 iat { get; }
    public T5 exp { get; }
    public T6 exp_time { get; }
    public T7 now { get; }
}

/// <summary>Columns of an AppFSMBuckets table (11 columns), in table order.</summary>
public sealed class OperationBuilderTuple2<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11>
{
    public OperationBuilderTuple2(T1 @id, T2 @nAME, T3 @uRL, T4 @pATH, T5 @cONFIG, T6 @lAST_CHECK_UTC, T7 @lAST_SERVER_REPLY, T8 @lAST_ERROR, T9 @eRROR_COUNT, T10 @lAST_SERVER_REPLY_IS_ERROR, T11 @wAS_REACHABLE_ON_LAST_CHECK)
    {
        Id = @id;
        NAME = @nAME;
        URL = @uRL;
        PATH = @pATH;
        CONFIG = @cONFIG;
        LAST_CHECK_UTC = @lAST_CHECK_UTC;
        LAST_SERVER_REPLY = @lAST_SERVER_REPLY;
        LAST_ERROR = @lAST_ERROR;
        ERROR_COUNT = @eRROR_COUNT;
        LAST_SERVER_REPLY_IS_ERROR = @lAST_SERVER_REPLY_IS_ERROR;
        WAS_REACHABLE_ON_LAST_CHECK = @wAS_REACHABLE_ON_LAST_CHECK;
    }

    public T1 Id { get; }
    public T2 NAME { get; }
    public T3 URL { get; }
    public T4 PATH { get; }
    public T5 CONFIG { get; }
    public T6 LAST_CHECK_UTC { get; }
    public T7 LAST_SERVER_REPLY { get; }
    public T8 LAST_ERROR { get; }
    public T9 ERROR_COUNT { get; }
    public T10 LAST_SERVER_REPLY_IS_ERROR { get; }
    public T11 WAS_REACHABLE_ON_LAST_CHECK { get; }
}

/// <summary>Columns of an AppCacheEntries table (16 columns), in table order.</summary>
public sealed class OperationBuilderTuple3<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16>
{
    public OperationBuilderTuple3(T1 @id, T2 @cacheId, T3 @value, T4 @varbinaryLength1, T5 @varbinaryLength2, T6 @cacheKeyId, T7 @valueInGzip, T8 @valueInBytes, T9 @expirationDate, T10 @size, T11 @varbinaryLength3, T12 @ttl, T13 @expirationDateSol, T14 @varbinaryPosition1, T15 @dtCreated, T16 @dtAccessed)
    {
        Id = @id;
        CacheId = @cacheId;
        Value = @value;
        VarbinaryLength1 = @varbinaryLength1;
        VarbinaryLength2 = @varbinaryLength2;
        CacheKeyId = @cacheKeyId;
        ValueInGzip = @valueInGzip;
        ValueInBytes = @valueInBytes;
        ExpirationDate = @expirationDate;
        Size = @size;
        VarbinaryLength3 = @varbinaryLength3;
        Ttl = @ttl;
        ExpirationDateSol = @expirationDateSol;
        VarbinaryPosition1 = @varbinaryPosition1;
        dtCreated = @dtCreated;
        dtAccessed = @dtAccessed;
    }

    public T1 Id { get; }
    public T2 CacheId { get; }
    public T3 Value { get; }
    public T4 VarbinaryLength1 { get; }
    public T5 VarbinaryLength2 { get; }
    public T6 CacheKeyId { get; }
    public T7 ValueInGzip { get; }
    public T8 ValueInBytes { get; }
    public T9 ExpirationDate { get; }
    public T10 Size { get; }
    public T11 VarbinaryLength3 { get; }
    public T12 Ttl { get; }
    public T13 ExpirationDateSol { get; }
    public T14 VarbinaryPosition1 { get; }
    public T15 dtCreated { get; }
    public T16 dtAccessed { get; }
}

/// <summary>Columns of an AppJobs table (30 columns; key Id, foreign key QueueId), in table order.</summary>
public sealed class OperationBuilderTuple4<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16, T17, T18, T19, T20, T21, T22, T23, T24, T25, T26, T27, T28, T29, T30>
{
    public OperationBuilderTuple4(T1 @id, T2 @queueId, T3 @column3, T4 @column4, T5 @column5, T6 @column6, T7 @column7, T8 @column8, T9 @column9, T10 @column10, T11 @column11, T12 @column12, T13 @column13, T14 @column14, T15 @column15, T16 @column16, T17 @column17, T18 @column18, T19 @column19, T20 @column20, T21 @column21, T22 @column22, T23 @column23, T24 @column24, T25 @column25, T26 @column26, T27 @column27, T28 @column28, T29 @column29, T30 @column30)
    {
        Id = @id;
        QueueId = @queueId;
        Column3 = @column3;
        Column4 = @column4;
        Column5 = @column5;
        Column6 = @column6;
        Column7 = @column7;
        Column8 = @column8;
        Column9 = @column9;
        Column10 = @column10;
        Column11 = @column11;
        Column12 = @column12;
        Column13 = @column13;
        Column14 = @column14;
        Column15 = @column15;
        Column16 = @column16;
        Column17 = @column17;
        Column18 = @column18;
        Column19 = @column19;
        Column20 = @column20;
        Column21 = @column21;
        Column22 = @column22;
        Column23 = @column23;
        Column24 = @column24;
        Column25 = @column25;
        Column26 = @column26;
        Column27 = @column27;
        Column28 = @column28;
        Column29 = @column29;
        Column30 = @column30;
    }

    public T1 Id { get; }
    public T2 QueueId { get; }
    public T3 Column3 { get; }
    public T4 Column4 { get; }
    public T5 Column5 { get; }
    public T6 Column6 { get; }
    public T7 Column7 { get; }
    public T8 Column8 { get; }
    public T9 Column9 { get; }
    public T10 Column10 { get; }
    public T11 Column11 { get; }
    public T12 Column12 { get; }
    public T13 Column13 { get; }
    public T14 Column14 { get; }
    public T15 Column15 { get; }
    public T16 Column16 { get; }
    public T17 Column17 { get; }
    public T18 Column18 { get; }
    public T19 Column19 { get; }
    public T20 Column20 { get; }
    public T21 Column21 { get; }
    public T22 Column22 { get; }
    public T23 Column23 { get; }
    public T24 Column24 { get; }
    public T25 Column25 { get; }
    public T26 Column26 { get; }
    public T27 Column27 { get; }
    public T28 Column28 { get; }
    public T29 Column29 { get; }
    public T30 Column30 { get; }
}

/// <summary>Columns of a metrics Entries table (52 columns; key Timestamp, MetadataId), in table order.</summary>
public sealed class ColumnSet<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16, T17, T18, T19, T20, T21, T22, T23, T24, T25, T26, T27, T28, T29, T30, T31, T32, T33, T34, T35, T36, T37, T38, T39, T40, T41, T42, T43, T44, T45, T46, T47, T48, T49, T50, T51, T52>
{
    public ColumnSet(T1 @timestamp, T2 @metadataId, T3 @column3, T4 @column4, T5 @column5, T6 @column6, T7 @column7, T8 @column8, T9 @column9, T10 @column10, T11 @column11, T12 @column12, T13 @column13, T14 @column14, T15 @column15, T16 @column16, T17 @column17, T18 @column18, T19 @column19, T20 @column20, T21 @column21, T22 @column22, T23 @column23, T24 @column24, T25 @column25, T26 @column26, T27 @column27, T28 @column28, T29 @column29, T30 @column30, T31 @column31, T32 @column32, T33 @column33, T34 @column34, T35 @column35, T36 @column36, T37 @column37, T38 @column38, T39 @column39, T40 @column40, T41 @column41, T42 @column42, T43 @column43, T44 @column44, T45 @column45, T46 @column46, T47 @column47, T48 @column48, T49 @column49, T50 @column50, T51 @column51, T52 @column52)
    {
        Timestamp = @timestamp;
        MetadataId = @metadataId;
        Column3 = @column3;
        Column4 = @column4;
        Column5 = @column5;
        Column6 = @column6;
        Column7 = @column7;
        Column8 = @column8;
        Column9 = @column9;
        Column10 = @column10;
        Column11 = @column11;
        Column12 = @column12;
        Column13 = @column13;
        Column14 = @column14;
        Column15 = @column15;
        Column16 = @column16;
        Column17 = @column17;
        Column18 = @column18;
        Column19 = @column19;
        Column20 = @column20;
        Column21 = @column21;
        Column22 = @column22;
        Column23 = @column23;
        Column24 = @column24;
        Column25 = @column25;
        Column26 = @column26;
        Column27 = @column27;
        Column28 = @column28;
        Column29 = @column29;
        Column30 = @column30;
        Column31 = @column31;
        Column32 = @column32;
        Column33 = @column33;
        Column34 = @column34;
        Column35 = @column35;
        Column36 = @column36;
        Column37 = @column37;
        Column38 = @column38;
        Column39 = @column39;
        Column40 = @column40;
        Column41 = @column41;
        Column42 = @column42;
        Column43 = @column43;
        Column44 = @column44;
        Column45 = @column45;
        Column46 = @column46;
        Column47 = @column47;
        Column48 = @column48;
        Column49 = @column49;
        Column50 = @column50;
        Column51 = @column51;
        Column52 = @column52;
    }

    public T1 Timestamp { get; }
    public T2 MetadataId { get; }
    public T3 Column3 { get; }
    public T4 Column4 { get; }
    public T5 Column5 { get; }
    public T6 Column6 { get; }
    public T7 Column7 { get; }
    public T8 Column8 { get; }
    public T9 Column9 { get; }
    public T10 Column10 { get; }
    public T11 Column11 { get; }
    public T12 Column12 { get; }
    public T13 Column13 { get; }
    public T14 Column14 { get; }
    public T15 Column15 { get; }
    public T16 Column16 { get; }
    public T17 Column17 { get; }
    public T18 Column18 { get; }
    public T19 Column19 { get; }
    public T20 Column20 { get; }
    public T21 Column21 { get; }
    public T22 Column22 { get; }
    public T23 Column23 { get; }
    public T24 Column24 { get; }
    public T25 Column25 { get; }
    public T26 Column26 { get; }
    public T27 Column27 { get; }
    public T28 Column28 { get; }
    public T29 Column29 { get; }
    public T30 Column30 { get; }
    public T31 Column31 { get; }
    public T32 Column32 { get; }
    public T33 Column33 { get; }
    public T34 Column34 { get; }
    public T35 Column35 { get; }
    public T36 Column36 { get; }
    public T37 Column37 { get; }
    public T38 Column38 { get; }
    public T39 Column39 { get; }
    public T40 Column40 { get; }
    public T41 Column41 { get; }
    public T42 Column42 { get; }
    public T43 Column43 { get; }
    public T44 Column44 { get; }
    public T45 Column45 { get; }
    public T46 Column46 { get; }
    public T47 Column47 { get; }
    public T48 Column48 { get; }
    public T49 Column49 { get; }
    public T50 Column50 { get; }
    public T51 Column51 { get; }
    public T52 Column52 { get; }
}

/// <summary>Columns of a metrics Entries table (20 columns; key Timestamp, MetadataId), in table order.</summary>
public sealed class ColumnSet2<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16, T17, T18, T19, T20>
{
    public ColumnSet2(T1 @timestamp, T2 @metadataId, T3 @column3, T4 @column4, T5 @column5, T6 @column6, T7 @column7, T8 @column8, T9 @column9, T10 @column10, T11 @column11, T12 @column12, T13 @column13, T14 @column14, T15 @column15, T16 @column16, T17 @column17, T18 @column18, T19 @column19, T20 @column20)
    {
        Timestamp = @timestamp;
        MetadataId = @metadataId;
        Column3 = @column3;
        Column4 = @column4;
        Column5 = @column5;
        Column6 = @column6;
        Column7 = @column7;
        Column8 = @column8;
        Column9 = @column9;
        Column10 = @column10;
        Column11 = @column11;
        Column12 = @column12;
        Column13 = @column13;
        Column14 = @column14;
        Column15 = @column15;
        Column16 = @column16;
        Column17 = @column17;
        Column18 = @column18;
        Column19 = @column19;
        Column20 = @column20;
    }

    public T1 Timestamp { get; }
    public T2 MetadataId { get; }
    public T3 Column3 { get; }
    public T4 Column4 { get; }
    public T5 Column5 { get; }
    public T6 Column6 { get; }
    public T7 Column7 { get; }
    public T8 Column8 { get; }
    public T9 Column9 { get; }
    public T10 Column10 { get; }
    public T11 Column11 { get; }
    public T12 Column12 { get; }
    public T13 Column13 { get; }
    public T14 Column14 { get; }
    public T15 Column15 { get; }
    public T16 Column16 { get; }
    public T17 Column17 { get; }
    public T18 Column18 { get; }
    public T19 Column19 { get; }
    public T20 Column20 { get; }
}

/// <summary>The key columns of a metrics Entries table: Timestamp, MetadataId, in key order.</summary>
public sealed class TimestampMetadataPair<T1, T2>
{
    public TimestampMetadataPair(T1 @timestamp, T2 @metadataId)
    {
        Timestamp = @timestamp;
        MetadataId = @metadataId;
    }

    public T1 Timestamp { get; }
    public T2 MetadataId { get; }
}

/// <summary>Columns of the AppMutexes table (11 columns; key Id), in table order.</summary>
public sealed class ColumnBuilders11<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11>
{
    public ColumnBuilders11(T1 @id, T2 @name, T3 @description, T4 @quantumSpaceId, T5 @serviceName, T6 @serviceNameNormalized, T7 @timestamp, T8 @scope, T9 @entityId, T10 @ownerCode, T11 @absoluteExpirationAt)
    {
        Id = @id;
        Name = @name;
        Description = @description;
        QuantumSpaceId = @quantumSpaceId;
        ServiceName = @serviceName;
        ServiceNameNormalized = @serviceNameNormalized;
        Timestamp = @timestamp;
        Scope = @scope;
        EntityId = @entityId;
        OwnerCode = @ownerCode;
        AbsoluteExpirationAt = @absoluteExpirationAt;
    }

    public T1 Id { get; }
    public T2 Name { get; }
    public T3 Description { get; }
    public T4 QuantumSpaceId { get; }
    public T5 ServiceName { get; }
    public T6 ServiceNameNormalized { get; }
    public T7 Timestamp { get; }
    public T8 Scope { get; }
    public T9 EntityId { get; }
    public T10 OwnerCode { get; }
    public T11 AbsoluteExpirationAt { get; }
}

/// <summary>Columns of an AppCacheEntryTag row and its composite key, as column builders: CacheEntryId, CacheTagId, in table order.</summary>
public sealed class EntryTagKey
{
    public EntryTagKey(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation> @cacheEntryId, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation> @cacheTagId)
    {
        CacheEntryId = @cacheEntryId;
        CacheTagId = @cacheTagId;
    }

    public Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation> CacheEntryId { get; }
    public Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation> CacheTagId { get; }
}

/// <summary>Columns of an AppFSMBuckets table (11 columns; key Id), as column builders, in table order.</summary>
public sealed class OperationBuilderTuple2
{
    public OperationBuilderTuple2(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation> @id, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation> @nAME, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation> @uRL, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation> @pATH, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation> @cONFIG, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation> @lAST_CHECK_UTC, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation> @lAST_SERVER_REPLY, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation> @lAST_ERROR, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation> @eRROR_COUNT, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation> @lAST_SERVER_REPLY_IS_ERROR, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation> @wAS_REACHABLE_ON_LAST_CHECK)
    {
        Id = @id;
        NAME = @nAME;
        URL = @uRL;
        PATH = @pATH;
        CONFIG = @cONFIG;
        LAST_CHECK_UTC = @lAST_CHECK_UTC;
        LAST_SERVER_REPLY = @lAST_SERVER_REPLY;
        LAST_ERROR = @lAST_ERROR;
        ERROR_COUNT = @eRROR_COUNT;
        LAST_SERVER_REPLY_IS_ERROR = @lAST_SERVER_REPLY_IS_ERROR;
        WAS_REACHABLE_ON_LAST_CHECK = @wAS_REACHABLE_ON_LAST_CHECK;
    }

    public Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation> Id { get; }
    public Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation> NAME { get; }
    public Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation> URL { get; }
    public Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation> PATH { get; }
    public Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation> CONFIG { get; }
    public Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation> LAST_CHECK_UTC { get; }
    public Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation> LAST_SERVER_REPLY { get; }
    public Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation> LAST_ERROR { get; }
    public Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation> ERROR_COUNT { get; }
    public Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation> LAST_SERVER_REPLY_IS_ERROR { get; }
    public Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation> WAS_REACHABLE_ON_LAST_CHECK { get; }
}

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <summary>Names of the per-slot job tables that DropAppDataTables' createTable_AppJobs34/createTable_AppJobQueueTags35 create (as their keys name them).</summary>
    internal static class Tables
    {
        public const string AppJobs = "AppJobs34";
        public const string AppJobQueueTags = "AppJobQueueTags35";
    }

    /// <summary>SQL Server column types of the AppData migrations.</summary>
    internal static class Columns
    {
        public const string BIGINT = "bigint";
        public const string NVARCHAR_MAX = "nvarchar(max)";
        public const string NVARCHAR_16384 = "nvarchar(16384)";
    }
}
