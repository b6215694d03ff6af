/*
 * Gives stored objects an ID, Version, PublishStatus and session, plus ID locking, atop IUtil.
 */
using System;
namespace galriVex.Interfaces
{
    public interface IDBIdentification : IUtil
    {
        ISession BaseSession { get; set; }
        int LockID();
        bool UnlockID(int ID);

        int ID { get; set; }
        int Version { get; set; }
        PublishStatus Disabled { get; set; }
    }
}
