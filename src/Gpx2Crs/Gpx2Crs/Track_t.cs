using System.Xml.Serialization;


[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.garmin.com/xmlschemas/TrainingCenterDatabase/v1")]
public class Track_t {
    
    private Trackpoint_t[] trackpointField;
    
    [System.Xml.Serialization.XmlElementAttribute("Trackpoint")]
    public Trackpoint_t[] Trackpoint {
        get {
            return this.trackpointField;
        }
        set {
            this.trackpointField = value;
        }
    }
}
