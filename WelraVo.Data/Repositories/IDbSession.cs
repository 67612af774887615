/*
 * A disposable session handle that re-declares Dispose and adds no other members.
 */
using System;

namespace WelraVo.Data.Repositories
{
    public interface IDbSession : IDisposable
    {
        void Dispose();
    }
}
