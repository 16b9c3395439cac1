// Stand-in for AutoCAD, a host CAD program that can't be had here: an in-memory drawing of objects
// by handle. Transactions are plain: what is changed stays changed.
using System;
using System.Collections.Generic;
using System.Globalization;

using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum OpenMode
    {
        ForRead,
        ForWrite
    }

    public enum DxfCode
    {
        Text = 1
    }

    /// <summary>
    /// Handle of a database object, shown as hexadecimal text
    /// </summary>
    public struct Handle
    {
        public Handle(long value)
        {
            Value = value;
        }

        public long Value { get; private set; }

        public override string ToString()
        {
            return Value.ToString("X", CultureInfo.InvariantCulture);
        }
    }

    public struct ObjectId
    {
        internal ObjectId(DBObject obj)
        {
            Object = obj;
        }

        public static readonly ObjectId Null = new ObjectId();

        internal DBObject Object { get; private set; }

        public bool IsNull
        {
            get { return Object == null; }
        }

        public Handle Handle
        {
            get { return Object.Handle; }
        }
    }

    public class Database
    {
        private readonly Dictionary<long, DBObject> objects = new Dictionary<long, DBObject>();
        private long lastHandle;

        public Database()
        {
            TransactionManager = new TransactionManager();
        }

        public TransactionManager TransactionManager { get; private set; }

        public ObjectId AddDBObject(DBObject obj)
        {
            obj.Database = this;
            obj.Handle = new Handle(++lastHandle);
            objects.Add(obj.Handle.Value, obj);
            return obj.ObjectId;
        }

        /// <exception cref="ArgumentException">When no object of the drawing has the handle</exception>
        public ObjectId GetObjectId(bool createIfNotFound, Handle objHandle, int identifier)
        {
            ObjectId id;
            if (!TryGetObjectId(objHandle, out id)) throw new ArgumentException("Unknown handle " + objHandle);
            return id;
        }

        internal bool TryGetObjectId(Handle objHandle, out ObjectId id)
        {
            DBObject obj;
            bool found = objects.TryGetValue(objHandle.Value, out obj);
            id = found ? obj.ObjectId : ObjectId.Null;
            return found;
        }

        internal void Remove(DBObject obj)
        {
            objects.Remove(obj.Handle.Value);
        }
    }

    public class TransactionManager
    {
        public Transaction StartTransaction()
        {
            return new Transaction();
        }
    }

    public class Transaction : IDisposable
    {
        /// <summary>
        /// The mode is ignored and the object is handed back as is, so writing to an object opened
        /// ForRead succeeds here, unlike AutoCAD, which throws.
        /// </summary>
        public DBObject GetObject(ObjectId id, OpenMode mode)
        {
            return id.Object;
        }

        public void AddNewlyCreatedDBObject(DBObject obj, bool add) { }

        public void Commit() { }

        /// <summary>
        /// Changes stay even without Commit, unlike AutoCAD, where disposing a transaction that was
        /// not committed rolls its changes back.
        /// </summary>
        public void Dispose() { }
    }

    public class DBObject
    {
        public Handle Handle { get; internal set; }
        internal Database Database { get; set; }

        public ObjectId ObjectId
        {
            get { return new ObjectId(this); }
        }

        public ObjectId ExtensionDictionary { get; private set; }

        public void CreateExtensionDictionary()
        {
            ExtensionDictionary = Database.AddDBObject(new DBDictionary());
        }

        /// <summary>
        /// The object is taken out of the drawing, so its handle is no longer found, unlike
        /// AutoCAD, which keeps an erased object and flags it as erased.
        /// </summary>
        public void Erase()
        {
            Database.Remove(this);
        }
    }

    public class Entity : DBObject
    {
        /// <summary>
        /// Location of the entity in world coordinates
        /// </summary>
        public Point3d Position { get; set; }

        /// <summary>
        /// Only the stored position moves, since this stub has no other geometry; AutoCAD's Entity
        /// has no Position property, and its TransformBy changes the entity's own geometry.
        /// </summary>
        public void TransformBy(Matrix3d transform)
        {
            Position = Position.TransformBy(transform);
        }
    }

    public class DBDictionary : DBObject
    {
        private readonly Dictionary<string, ObjectId> entries = new Dictionary<string, ObjectId>();

        public bool Contains(string entryName)
        {
            return entries.ContainsKey(entryName);
        }

        public ObjectId GetAt(string entryName)
        {
            return entries[entryName];
        }

        /// <summary>
        /// Adds the object to the drawing under the name, erasing the object that it replaces
        /// </summary>
        public ObjectId SetAt(string searchKey, DBObject newValue)
        {
            if (entries.ContainsKey(searchKey)) entries[searchKey].Object.Erase();
            return entries[searchKey] = Database.AddDBObject(newValue);
        }
    }

    public class Xrecord : DBObject
    {
        public ResultBuffer Data { get; set; }
    }

    public class ResultBuffer
    {
        private readonly TypedValue[] values;

        public ResultBuffer(params TypedValue[] values)
        {
            this.values = values;
        }

        public TypedValue[] AsArray()
        {
            return values;
        }
    }

    public struct TypedValue
    {
        public TypedValue(int typeCode, object value)
        {
            TypeCode = (short)typeCode;
            Value = value;
        }

        public short TypeCode { get; private set; }
        public object Value { get; private set; }
    }
}
