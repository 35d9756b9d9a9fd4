using System.Xml.Serialization;


[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.garmin.com/xmlschemas/TrainingCenterDatabase/v1")]
public class CourseLap_t {
    
    private double totalTimeSecondsField;
    
    private double distanceMetersField;
    
    private Position_t beginPositionField;
    
    private Position_t endPositionField;
    
    private Intensity_t intensityField;
    
    private byte cadenceField;
    
    private bool cadenceFieldSpecified;
    
    public double TotalTimeSeconds {
        get {
            return this.totalTimeSecondsField;
        }
        set {
            this.totalTimeSecondsField = value;
        }
    }
    
    public double DistanceMeters {
        get {
            return this.distanceMetersField;
        }
        set {
            this.distanceMetersField = value;
        }
    }
    
    public Position_t BeginPosition {
        get {
            return this.beginPositionField;
        }
        set {
            this.beginPositionField = value;
        }
    }
    
    public Position_t EndPosition {
        get {
            return this.endPositionField;
        }
        set {
            this.endPositionField = value;
        }
    }
    
    public Intensity_t Intensity {
        get {
            return this.intensityField;
        }
        set {
            this.intensityField = value;
        }
    }
    
    public byte Cadence {
        get {
            return this.cadenceField;
        }
        set {
            this.cadenceField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool CadenceSpecified {
        get {
            return this.cadenceFieldSpecified;
        }
        set {
            this.cadenceFieldSpecified = value;
        }
    }
}
