using System.Xml.Serialization;


[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.garmin.com/xmlschemas/TrainingCenterDatabase/v1")]
public class Position_t {
    
    private double latitudeDegreesField;
    
    private double longitudeDegreesField;
    
    public double LatitudeDegrees {
        get {
            return this.latitudeDegreesField;
        }
        set {
            this.latitudeDegreesField = value;
        }
    }
    
    public double LongitudeDegrees {
        get {
            return this.longitudeDegreesField;
        }
        set {
            this.longitudeDegreesField = value;
        }
    }
}
