/*
 * Reply to a queue management command, holding a success flag, a message, and a bool and a long
 * result whose meaning depends on the action.
 */
using MessagePack;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.Manage
{
    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Response : SDK.Fiber.FiberMsg
    {
        [Key(0)]
        public bool IsSuccess { get; set; }
        [Key(1)]
        public string Message { get; set; }
        [Key(2)]
        public bool ResultData_Bool { get; set; }
        [Key(3)]
        public long ResultData_Long { get; set; }
    }
}
