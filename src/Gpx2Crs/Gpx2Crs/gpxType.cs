using System.Xml.Serialization;


[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.topografix.com/GPX/1/1")]
[System.Xml.Serialization.XmlRootAttribute("gpx", Namespace="http://www.topografix.com/GPX/1/1", IsNullable=false)]
public class gpxType {
    
    private rteType[] rteField;
    
    private trkType[] trkField;
    
    private string versionField;
    
    private string creatorField;
    
    public gpxType() {
        this.versionField = "1.1";
    }
    
    [System.Xml.Serialization.XmlElementAttribute("rte")]
    public rteType[] rte {
        get {
            return this.rteField;
        }
        set {
            this.rteField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute("trk")]
    public trkType[] trk {
        get {
            return this.trkField;
        }
        set {
            this.trkField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string version {
        get {
            return this.versionField;
        }
        set {
            this.versionField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string creator {
        get {
            return this.creatorField;
        }
        set {
            this.creatorField = value;
        }
    }
}
