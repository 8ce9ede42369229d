/*
 * Abstract base for byte-serializable structures: Size defaults to 0, and GetSBytes throws unless
 * a subclass overrides it.
 */
using System;
using ALNOVIK.Garvilix.Common.InterFace;

namespace ALNOVIK.Garvilix.Common.Structs
{
    public abstract class GarvilixBaseClass
    {
        /// <summary>
        /// 请重载
        /// </summary>
        /// <returns></returns>
        public virtual int Size()
        {
            return 0;
        }
        public virtual Byte[] GetSBytes()
        {
            throw new System.NullReferenceException();
        }
    }
}
