using System.Xml.Serialization;


[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.topografix.com/GPX/1/1")]
public class trksegType {
    
    private wptType[] trkptField;
    
    [System.Xml.Serialization.XmlElementAttribute("trkpt")]
    public wptType[] trkpt {
        get {
            return this.trkptField;
        }
        set {
            this.trkptField = value;
        }
    }
}
