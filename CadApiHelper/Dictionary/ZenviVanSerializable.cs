/*
 * Stores objects of type T in the drawing by serializing them with BinaryFormatter and splitting
 * the bytes into binary chunks held in a ResultBuffer. The buffer is saved either as an XRecord in
 * a ChDictionary under a string key, or as XData on an entity behind its application name entry.
 * Reading reverses the path: chunks are joined into a stream and deserialized, and a missing
 * record or any deserialization error yields null. ChHelperSerializable does the chunking in both
 * directions.
 */
using CadApiHelper.Core;
using CadApiHelper.Entities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using ZwSoft.ZwCAD.DatabaseServices;

namespace CadApiHelper.Dictionary
{
    public class ZenviVanSerializable<T> where T : class
    {
        /// <summary>
        /// Returns null when the dictionary has no record under xrecKey.
        /// </summary>
        public T GetInstanceFromDictionary(ChDictionary dict, string xrecKey, SerializationBinder binder = null)
        {
            var resBuf = dict.GetXRecord(xrecKey);
            if (resBuf != null)
                return GetInstanceFromResBuf(resBuf, binder);
            return default(T);
        }
        public T GetInstanceFromDictionary(string dictionaryName, string xrecKey, Database db = null, SerializationBinder binder = null)
        {
            var dict = new ChDictionary(dictionaryName, db);
            return GetInstanceFromDictionary(dict, xrecKey, binder);
        }
        public T GetInstanceFromDictionary(ChObjectId dictId, string xrecKey, SerializationBinder binder = null)
        {
            var dict = new ChDictionary(dictId);
            return GetInstanceFromDictionary(dict, xrecKey, binder);
        }

        /// <summary>
        /// Reads every record in the dictionary with the default binder. Empty records and ones
        /// that fail to deserialize are dropped, so the list can be shorter than the record count.
        /// </summary>
        public List<T> GetListInstanceFromDictionary(ChDictionary dict)
        {
            var resList = dict.GetAllXRecords();
            List<T> res = new List<T>();
            for (int i = 0; i < resList.Count; i++)
            {
                if (resList[i] != null)
                {
                    var item = GetInstanceFromResBuf(resList[i]);
                    if (item != null)
                        res.Add(item);
                }
            }
            return res;
        }
        public List<T> GetListInstanceFromDictionary(string dictionaryName)
        {
            var dict = new ChDictionary(dictionaryName, null);
            return GetListInstanceFromDictionary(dict);
        }
        public List<T> GetListInstanceFromDictionary(ObjectId dictId)
        {
            var dict = new ChDictionary(dictId);
            return GetListInstanceFromDictionary(dict);
        }



        /// <summary>
        /// Without a supplied binder, a Binder built from typeof(T) is used. A null or empty buffer
        /// returns null. Any exception while reading, including one from a buffer holding
        /// non-binary entries, is caught and also returns null, so callers cannot tell a missing
        /// value from an unreadable one.
        /// </summary>
        public T GetInstanceFromResBuf(ResultBuffer resBuf, SerializationBinder binder = null)
        {
            BinaryFormatter formatter = new BinaryFormatter();
            if (binder != null)
                formatter.Binder = binder;
            else
                formatter.Binder = new Binder(typeof(T));
            if (resBuf == null || resBuf.AsArray().Length == 0)
                return default(T);

            try
            {
                MemoryStream ms = ChHelperSerializable.ResBufToStream(resBuf);
                return formatter.Deserialize(ms) as T;
            }
            catch (Exception)
            {
                return default(T);
            }
        }
        /// <summary>
        /// XData begins with the application name entry, which is not a byte array. That entry is
        /// removed so that every remaining entry is a binary chunk ResBufToStream can cast.
        /// </summary>
        public T GetInstanceFromXData(string appName, ObjectId entId)
        {
            ResultBuffer data = ChEntity.GetXdata(entId, appName, null);
            if (data == null)
                return default(T);
            ResultBuffer clean = new ResultBuffer();

            foreach (TypedValue item in data)
            {
                if (item.TypeCode != (int)DxfCode.ExtendedDataRegAppName)
                    clean.Add(item);
            }
            return GetInstanceFromResBuf(clean);
        }

        public bool AddToDictionary(ChDictionary dict, string xrecKey, T t)
        {
            var resBuf = ConvertToResBuf(t);
            if (resBuf != null)
            {
                return dict.AddXrecord(xrecKey, resBuf);
            }
            return false;
        }
        /// <summary>
        /// Records are keyed by list position, "0", "1" and so on. The first failed add returns
        /// false, and records added before it stay in the dictionary.
        /// </summary>
        public bool AddRangeToDictionary(ChDictionary dict, List<T> lista)
        {
            for (int i = 0; i < lista.Count; i++)
            {
                var resBuf = ConvertToResBuf(lista[i]);
                if (resBuf != null && !dict.AddXrecord(i.ToString(), resBuf))
                    return false;
            }
            return true;
        }
        public bool AddToDictionary(string dictionaryName, string xrecKey, T t, Database db = null)
        {
            var dict = new ChDictionary(dictionaryName, db);
            return AddToDictionary(dict, xrecKey, t);
        }
        /// <summary>
        /// Puts the application name entry first, ahead of the chunks, which is the layout
        /// GetInstanceFromXData strips again.
        /// </summary>
        public bool SetToXData(string appName, ObjectId id, T t)
        {
            ResultBuffer resBufDado = ConvertToResBuf(t);
            if (resBufDado == null)
                return false;

            ResultBuffer resBufData = new ResultBuffer();
            resBufData.Add(new TypedValue((int)DxfCode.ExtendedDataRegAppName, appName));
            foreach (TypedValue item in resBufDado)
            {
                resBufData.Add(item);
            }

            return ChEntity.SetXdata(id, appName, resBufData.AsArray());
        }

        ResultBuffer ConvertToResBuf(T t)
        {
            BinaryFormatter formatter = new BinaryFormatter();
            MemoryStream ms = new MemoryStream();
            formatter.Serialize(ms, t);
            // Rewinding is needed because serializing leaves the position at the end. Without it
            // the chunk reads would get no data and the chunks would stay zero-filled.
            ms.Position = 0;
            return ChHelperSerializable.StreamToResBuf(ms);
        }

    }
    public static class ChHelperSerializable
    {
        const int kMaxChunkSize = 127; // 127 is the largest chunk that we can store in the xdata portion of an ObjectARX Resbuf
        public static MemoryStream ResBufToStream(ResultBuffer resBuf)
        {
            MemoryStream ms = new MemoryStream();
            TypedValue[] arrayB = resBuf.AsArray();
            for (int i = 0; i < arrayB.Length; i++)
            {
                // Every entry's value is cast to byte[], so the buffer must hold only binary
                // chunks.
                byte[] chunkRead = (byte[])arrayB[i].Value;
                ms.Write(chunkRead, 0, chunkRead.Length);
            }
            ms.Position = 0;
            return ms;
        }
        public static ResultBuffer StreamToResBuf(MemoryStream memoryStream)
        {
            ResultBuffer resBuf = new ResultBuffer();
            // A 300-byte stream gives chunks at offsets 0, 127 and 254 with sizes 127, 127 and 46.
            // Each Read advances the stream, so each chunk continues where the last one ended.
            for (int i = 0; i < memoryStream.Length; i += kMaxChunkSize)
            {
                int chunkSize = (int)Math.Min((memoryStream.Length - i), kMaxChunkSize);
                byte[] chunkToWrite = new byte[chunkSize];
                memoryStream.Read(chunkToWrite, 0, chunkSize);
                resBuf.Add(new TypedValue((int)DxfCode.ExtendedDataBinaryChunk, chunkToWrite));
            }
            return resBuf;
        }
    }
}
