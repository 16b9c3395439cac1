using System;
using System.IO;

using ElmeTro;

namespace BelviLix.Plugins.QPD
{
    /// <summary>
    /// Temporary QPD product database from which the design program adds a shunt product to its
    /// project. A record is its ClassID code, then its fields as strings.
    /// </summary>
    public class QPDManager
    {
        private string dbFileName;
        private BinaryWriter dbWriter;

        /// <summary>
        /// Create a new database file in the temp folder and write its header
        /// </summary>
        public void OpenDB()
        {
            dbFileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".qpd");
            dbWriter = new BinaryWriter(File.Open(dbFileName, FileMode.CreateNew, FileAccess.Write));
            WriteRecord(ClassID.QpdHeader);
        }

        /// <summary>
        /// Write the product record of the shunt unit
        /// </summary>
        /// <param name="shunt_">Shunt unit, which gets the database file name</param>
        public void CreateShuntRecords(Models.Shunt.Shunt shunt_)
        {
            WriteRecord(ClassID.hSubstationType, shunt_.ProductID);
            shunt_.QpdFileName = dbFileName;
        }

        public void CloseDB()
        {
            dbWriter.Close();
        }

        public void DeleteDB(string fileName_)
        {
            File.Delete(fileName_);
        }

        private void WriteRecord(ClassID classId_, params string[] fields_)
        {
            dbWriter.Write((uint)classId_);
            foreach (string field in fields_) dbWriter.Write(field);
        }
    }
}
