using System.Xml.Serialization;


[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.garmin.com/xmlschemas/TrainingCenterDatabase/v1")]
public class CoursePoint_t {
    
    private string nameField;
    
    private System.DateTime timeField;
    
    private Position_t positionField;
    
    private double altitudeMetersField;
    
    private bool altitudeMetersFieldSpecified;
    
    private CoursePointType_t pointTypeField;
    
    public string Name {
        get {
            return this.nameField;
        }
        set {
            this.nameField = value;
        }
    }
    
    public System.DateTime Time {
        get {
            return this.timeField;
        }
        set {
            this.timeField = value;
        }
    }
    
    public Position_t Position {
        get {
            return this.positionField;
        }
        set {
            this.positionField = value;
        }
    }
    
    public double AltitudeMeters {
        get {
            return this.altitudeMetersField;
        }
        set {
            this.altitudeMetersField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool AltitudeMetersSpecified {
        get {
            return this.altitudeMetersFieldSpecified;
        }
        set {
            this.altitudeMetersFieldSpecified = value;
        }
    }
    
    public CoursePointType_t PointType {
        get {
            return this.pointTypeField;
        }
        set {
            this.pointTypeField = value;
        }
    }
}
