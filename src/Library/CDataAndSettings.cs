using System;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;

namespace Library
{
    /// <summary>
    /// Saves and loads a settings object with DataContractSerializer: binary XML to the file named
    /// name, or text XML to name + ".xml".
    /// </summary>
    static class CDataAndSettings
    {
        private const string csXml = ".xml";
        private const string csPrev = "Prev";

        /// <summary>
        /// With prev, the file about to be replaced is kept first under its name with Prev added at
        /// the end. err is null on success, else the reason.
        /// </summary>
        internal static void Save(string dir, string name, object obj, bool bin, bool prev, out string err)
        {
            var path = Path.Combine(dir, name + (bin ? null : csXml));
            try
            {
                if (prev && File.Exists(path))
                    File.Copy(path, path + csPrev, true);
                using (var fs = new FileStream(path, FileMode.Create))
                using (var xw = bin ? XmlDictionaryWriter.CreateBinaryWriter(fs) : XmlWriter.Create(fs, new XmlWriterSettings { Indent = true }))
                    new DataContractSerializer(obj.GetType()).WriteObject(xw, obj);
                err = null;
            }
            catch (Exception ex)
            {
                err = path + "\r\n" + ex.Message;
            }
        }

        /// <summary>
        /// Reads whichever of the two files was written last; bin tells which. Returns null when
        /// there is none (err null) or it can't be read (err says why).
        /// </summary>
        internal static object Load(string dir, string name, Type type, out bool bin, out string err)
        {
            var pathBin = Path.Combine(dir, name);
            var pathXml = pathBin + csXml;
            var exBin = File.Exists(pathBin);
            var exXml = File.Exists(pathXml);
            bin = !exXml || exBin && File.GetLastWriteTimeUtc(pathBin) >= File.GetLastWriteTimeUtc(pathXml);
            err = null;
            if (!exBin && !exXml) return null;
            var path = bin ? pathBin : pathXml;
            try
            {
                using (var fs = new FileStream(path, FileMode.Open, FileAccess.Read))
                using (var xr = bin ? XmlDictionaryReader.CreateBinaryReader(fs, XmlDictionaryReaderQuotas.Max) : XmlReader.Create(fs))
                    return new DataContractSerializer(type).ReadObject(xr);
            }
            catch (Exception ex)
            {
                err = path + "\r\n" + ex.Message;
                return null;
            }
        }
    }
}
