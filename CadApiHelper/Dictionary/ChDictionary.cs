/*
 * Wraps one named DBDictionary under the drawing's named objects dictionary and stores
 * ResultBuffer data in it as Xrecords with string keys. The name constructor and the
 * DictionaryName setter open the entry with that name or create it, and keep its ObjectId in
 * dictObjectId. Every other method checks dictObjectId first and returns false, null or nothing
 * while it is null. Each operation runs in its own transaction on db, so each call commits or
 * rolls back on its own. Adding under an existing key replaces that record, and the key-less add
 * takes its key from the clock through a counter shared by all instances.
 */
using System;
using System.Collections.Generic;
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.EditorInput;

namespace CadApiHelper.Dictionary
{
    /// <summary>
    ///     类ChDictionary 基于Xrecord的字典
    /// </summary>
    public class ChDictionary
    {
        /// <summary>
        ///     DictionaryName字段
        /// </summary>
        private string dictionaryName;

        /// <summary>
        ///     字典对象ID
        /// </summary>
        private ObjectId dictObjectId;

        /// <summary>
        ///     数据库
        /// </summary>
        private Database db;

        /// <summary>
        ///     The last key that the key-less AddXrecord gave.
        /// </summary>
        private static long lastKey;

        /// <summary>
        ///     DictionaryName属性
        /// </summary>
        public string DictionaryName
        {
            get => dictionaryName;
            set
            {
                dictionaryName = value;
                // Setting the name opens or creates that dictionary in db and repoints
                // dictObjectId, so the instance moves to that dictionary of the same drawing.
                CreateDictionary();
            }
        } //字典名称

        /// <summary>
        ///     DictObjectId属性
        /// </summary>
        public ObjectId DictObjectId
        {
            get => dictObjectId;
            // Assigning the id directly skips CreateDictionary and leaves DictionaryName as it
            // was, so after this the two can name different dictionaries.
            set => dictObjectId = value;
        } //字典的对象Id

        /// <summary>
        ///     构造函数，新建或打开已存在的字典
        /// </summary>
        /// <param name="dictName">字典名称</param>
        /// <param name="database">数据库，为null时默认为Application.DocumentManager.MdiActiveDocument.Database</param>
        public ChDictionary(string dictName, Database database = null)
        {
            dictionaryName = dictName;
            // A null database falls back to the active document's, which needs a document to be
            // open when this runs.
            if (database == null)
                database = Application.DocumentManager.MdiActiveDocument.Database;
            db = database;
            CreateDictionary();
        }

        /// <summary>
        ///     构造函数，依据字典对象Id返回字典对象
        /// </summary>
        /// <param name="objId">字典对象Id</param>
        public ChDictionary(ObjectId objId)
        {
            // Takes the given dictionary as it is: nothing is created or checked, and
            // dictionaryName stays null until DictionaryName is set.
            dictObjectId = objId;
            db = objId.Database;
        }

        /// <summary>
        ///     添加XREC，用键值对的形式添加到字典中
        /// </summary>
        /// <param name="xrecKey">XREC的键，唯一的，如果重复，将会被覆盖</param>
        /// <param name="rb">结果链，添加XREC的数据</param>
        /// <returns>是否添加成功</returns>
        public bool AddXrecord(string xrecKey, ResultBuffer rb)
        {
            // Both guards return false before any transaction starts.
            if (dictObjectId.IsNull)
                return false;
            if (rb == null)
                return false;
            ObjectId RBId;
            using (var acTrans = db.TransactionManager.StartTransaction())
            {
                try
                {
                    // Passing true as the last argument also opens the dictionary if it has been
                    // erased.
                    var dict = acTrans.GetObject(dictObjectId, OpenMode.ForWrite, true) as DBDictionary;
                    var xrec = new Xrecord();
                    xrec.Data = rb;
                    // SetAt replaces any record already stored under this key and returns the new
                    // record's id, which CheckResult reads back after the commit.
                    RBId = dict.SetAt(xrecKey, xrec);
                    acTrans.AddNewlyCreatedDBObject(xrec, true);
                    acTrans.Commit();
                }
                catch (Exception e)
                {
                    // Leaving the using block without Commit disposes the transaction, which rolls
                    // back the partial change.
                    return false;
                }
            }

            // Success means the committed record can be reopened and carries data, not just that
            // the commit ran.
            return CheckResult(RBId);
        }

        /// <summary>
        ///     添加XREC，用时间戳作为键，添加到字典中
        /// </summary>
        /// <param name="rb">结果链，添加XREC的数据</param>
        /// <returns>是否添加成功</returns>
        public bool AddXrecord(ResultBuffer rb)
        {
            // The tick count is the key; a call inside the same tick as the last one takes the
            // next number, so it adds a record instead of overwriting one.
            var key = (lastKey = Math.Max(DateTime.Now.Ticks, lastKey + 1)).ToString();
            // If two calls read the same tick 100, the first stores key "100" and the second
            // "101". Because lastKey is static, instances working on different dictionaries share
            // the counter.
            return AddXrecord(key, rb);
        }

        /// <summary>
        ///     删除所有XREC
        /// </summary>
        public void DelAllXRecords()
        {
            if (dictObjectId.IsNull)
                return;
            using (var acTrans = db.TransactionManager.StartTransaction())
            {
                try
                {
                    // Every entry is opened, but only those that are Xrecords are erased; nested
                    // dictionaries and other objects stay in place.
                    var dict = acTrans.GetObject(dictObjectId, OpenMode.ForWrite) as DBDictionary;
                    using (var des = dict.GetEnumerator())
                    {
                        while (des.MoveNext())
                        {
                            var xrecord = acTrans.GetObject(des.Value, OpenMode.ForWrite) as Xrecord;
                            if (!(xrecord is null)) xrecord.Erase();
                        }
                    }

                    acTrans.Commit();
                }
                catch (Exception e)
                {
                    // On any failure the erasures made so far are rolled back, so either all
                    // records go or none do.
                    acTrans.Abort();
                }
            }
        }

        /// <summary>
        ///     删除指定XREC（根据键值）
        /// </summary>
        /// <param name="xrecKey">XREC的键</param>
        /// <returns>是否删除成功</returns>
        public bool DelXRecord(string xrecKey)
        {
            if (dictObjectId.IsNull)
                return false;
            using (var acTrans = db.TransactionManager.StartTransaction())
            {
                try
                {
                    var dict = acTrans.GetObject(dictObjectId, OpenMode.ForWrite) as DBDictionary;
                    // Remove drops the entry from the dictionary and the Xrecord is erased with
                    // it; a missing key throws and returns false.
                    acTrans.GetObject(dict.Remove(xrecKey), OpenMode.ForWrite).Erase();
                    acTrans.Commit();
                }
                catch (Exception e)
                {
                    return false;
                }
            }

            // True only when the key existed and its record was erased and committed.
            return true;
        }

        /// <summary>
        ///     获取所有XREC的键
        /// </summary>
        /// <returns>所有XREC的键的集合</returns>
        public List<string> GetAllXRecKeys()
        {
            // Null means there is no dictionary or it could not be read, while an empty list means
            // the dictionary exists but holds no keys.
            if (dictObjectId.IsNull)
                return null;
            var list = new List<string>();
            using (var acTrans = db.TransactionManager.StartTransaction())
            {
                try
                {
                    var dict = acTrans.GetObject(dictObjectId, OpenMode.ForRead, true) as DBDictionary;
                    using (var des = dict.GetEnumerator())
                    {
                        while (des.MoveNext()) list.Add(des.Key);
                    }

                    acTrans.Commit();
                }
                catch (Exception e)
                {
                    acTrans.Abort();
                    // On failure no list is returned, rather than the part collected so far.
                    return null;
                }
            }

            return list;
        }

        /// <summary>
        ///     获取指定XREC的数据
        /// </summary>
        /// <param name="xrecKey">XREC的键</param>
        /// <returns>XREC的数据</returns>
        public ResultBuffer GetXRecord(string xrecKey)
        {
            if (dictObjectId.IsNull)
                return null;
            using (var acTrans = db.TransactionManager.StartTransaction())
            {
                try
                {
                    var dict = acTrans.GetObject(dictObjectId, OpenMode.ForRead, true) as DBDictionary;
                    // GetAt throws for a missing key, and the catch turns that into null, so null
                    // covers a missing key, an entry that is not an Xrecord, and a failed read
                    // alike.
                    var xrec = dict.GetAt(xrecKey).GetObject(OpenMode.ForRead, true) as Xrecord;
                    acTrans.Commit();
                    if (xrec == null)
                        return null;
                    return xrec.Data;
                }
                catch (Exception e)
                {
                    return null;
                }
            }
        }

        /// <summary>
        ///     获取所有XREC的数据集合
        /// </summary>
        /// <returns>XREC的数据集合</returns>
        public List<ResultBuffer> GetAllXRecords()
        {
            if (dictObjectId.IsNull)
                return null;
            using (var acTrans = db.TransactionManager.StartTransaction())
            {
                try
                {
                    var rbList = new List<ResultBuffer>();
                    var dict = acTrans.GetObject(dictObjectId, OpenMode.ForRead, true) as DBDictionary;
                    using (var des = dict.GetEnumerator())
                    {
                        while (des.MoveNext())
                        {
                            // Entries that are not Xrecords are skipped, so this list can be
                            // shorter than the one from GetAllXRecKeys and cannot be matched to it
                            // by index.
                            var xrec = acTrans.GetObject(des.Value, OpenMode.ForRead, true) as Xrecord;
                            if (xrec != null)
                                rbList.Add(xrec.Data);
                        }
                    }

                    acTrans.Commit();
                    return rbList;
                }
                catch (Exception e)
                {
                    acTrans.Abort();
                    return null;
                }
            }
        }

        /// <summary>
        ///     检查指定XREC数据是否存在
        /// </summary>
        /// <param name="id">XREC的ObjectId</param>
        /// <returns>指定XREC的数据是否存在</returns>
        private bool CheckResult(ObjectId id)
        {
            using (var acTrans = db.TransactionManager.StartTransaction())
            {
                try
                {
                    // Reopens the record in a new transaction and changes nothing, so the using
                    // block disposes it without a commit.
                    var xrec = acTrans.GetObject(id, OpenMode.ForRead, true) as Xrecord;
                    if (xrec != null && xrec.Data != null)
                        return true;
                }
                catch (Exception e)
                {
                    return false;
                }
            }

            // Reached when the object is not an Xrecord or its Data is null.
            return false;
        }

        /// <summary>
        ///     创建字典
        /// </summary>
        private void CreateDictionary()
        {
            using (var acTrans = db.TransactionManager.StartTransaction())
            {
                var dictionaryDb = acTrans.GetObject(db.NamedObjectsDictionaryId, OpenMode.ForWrite) as DBDictionary;
                DBDictionary dict;
                try
                {
                    // GetAt throws when the name is absent, and that exception is the path that
                    // creates the dictionary.
                    dict = acTrans.GetObject(dictionaryDb.GetAt(dictionaryName), OpenMode.ForWrite) as DBDictionary;
                    dictObjectId = dict.ObjectId;
                }
                catch (Exception e)
                {
                    // Only this branch writes and commits: a new empty dictionary is stored under
                    // the name and its id is taken from SetAt. When the name already exists,
                    // nothing is written and the transaction is dropped on dispose.
                    dict = new DBDictionary();
                    dictObjectId = dictionaryDb.SetAt(dictionaryName, dict);
                    acTrans.AddNewlyCreatedDBObject(dict, true);
                    acTrans.Commit();
                }
            }
        }
    }
}
