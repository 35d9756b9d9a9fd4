/*
 * Loads a GPX file into gpxType, choosing how to deserialize by the namespace of the root element.
 * GPX 1.1 is read directly, GPX 1.0 is first transformed to 1.1 with an XSLT stylesheet embedded
 * in the assembly, and a file with no namespace is read with overrides that drop the namespace
 * from the GPX types. The file is opened twice: once by ReadNamespace to detect the namespace and
 * once to parse it. Any other namespace returns null without a message, while exceptions show a
 * message box and also return null.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Reflection;

namespace Gpx2Crs
{
    public class GpxReader
    {
        public static gpxType ReadGpx(string filename)
        {
            StreamReader sr = null;
            gpxType ret = null;


            try
            {
                // ReadNamespace also returns "" when reading fails, so such a file takes the
                // no-namespace branch or fails on the next line.
                string nameSpace = ReadNamespace(filename);

                sr = new StreamReader(filename);

                switch(nameSpace)
                {
                    case "http://www.topografix.com/GPX/1/0":
                        // The raw stream is handed to the transform, which loads it fully into an
                        // XPathDocument before sr is closed.
                        XmlReader xmlReader = ConvertFrom10(sr.BaseStream);
                        XmlSerializer serializer = new XmlSerializer(typeof(gpxType));
                        ret = serializer.Deserialize(xmlReader) as gpxType;
                        break;
                    case "http://www.topografix.com/GPX/1/1":
                        XmlSerializer s = new XmlSerializer(typeof(gpxType));
                        ret = s.Deserialize(sr) as gpxType;
                        break;
                    case "":
                        // no GPX namespace so we assume that we're working with a plain TCX->GPX
                        XmlAttributeOverrides ov = new XmlAttributeOverrides();
                        XmlAttributes modXsdBaseObjects = new XmlAttributes();
                        modXsdBaseObjects.XmlType = new XmlTypeAttribute();
                        modXsdBaseObjects.XmlRoot = new XmlRootAttribute("gpx");
                        ov.Add(typeof(gpxType), modXsdBaseObjects);
                        ov.Add(typeof(trksegType), modXsdBaseObjects);
                        ov.Add(typeof(trkType), modXsdBaseObjects);
                        ov.Add(typeof(rteType), modXsdBaseObjects);
                        ov.Add( typeof( wptType ), modXsdBaseObjects );
                        
                        XmlSerializer ser = new XmlSerializer(typeof(gpxType), ov);
                        ret = ser.Deserialize( sr ) as gpxType;
                        break;
                    // Unrecognized namespaces leave ret null, and no message is shown.
                    default:
                        break;
                }
            }
            catch(Exception ex)
            {
                MessageBox.Show(Program.MainFrm, "An Error occured trying to read the GPX file: " + ex.Message, "Error");
            }
            finally
            {
                if(sr != null) sr.Close();
            }

            return ret;
        }

        /// <summary>
        /// MoveToContent skips the XML declaration, comments and whitespace, so only the root
        /// element's namespace is read. A null XmlResolver keeps external DTDs or entities from
        /// being fetched.
        /// </summary>
        static string ReadNamespace( string filename )
        {
            StreamReader sr = null;
            string nameSpace = "";

            try
            {
                sr = new StreamReader( filename );
                XmlTextReader reader = new XmlTextReader( sr );
                reader.XmlResolver = null;
                reader.MoveToContent();
                nameSpace = reader.NamespaceURI;
            }
            catch
            {
                ;
            }
            finally
            {
                if( sr != null ) sr.Close();
            }
            return nameSpace;
        }

        /// <summary>
        /// The stylesheet comes from the embedded resource Gpx2Crs.gpx10to11.xslt; the returned
        /// reader yields the transformed GPX 1.1 document, and the null argument means the
        /// stylesheet gets no parameters.
        /// </summary>
        static XmlReader ConvertFrom10(Stream org)
        {
            Assembly assembly = typeof(GpxReader).Assembly;
            Stream s = assembly.GetManifestResourceStream( @"Gpx2Crs.gpx10to11.xslt" );
            XPathDocument doc = new XPathDocument(s);
            XslTransform xt = new XslTransform();
            xt.Load(doc);

            return xt.Transform( new XPathDocument( org ), null );
        }
    }
}
