using System.Xml.Serialization;


[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.garmin.com/xmlschemas/TrainingCenterDatabase/v1")]
public class Trackpoint_t {
    
    private System.DateTime timeField;
    
    private Position_t positionField;
    
    private double altitudeMetersField;
    
    private bool altitudeMetersFieldSpecified;
    
    private double distanceMetersField;
    
    private bool distanceMetersFieldSpecified;
    
    private byte heartRateBpmField;
    
    private bool heartRateBpmFieldSpecified;
    
    private SensorState_t sensorStateField;
    
    private bool sensorStateFieldSpecified;
    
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
    
    public double DistanceMeters {
        get {
            return this.distanceMetersField;
        }
        set {
            this.distanceMetersField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool DistanceMetersSpecified {
        get {
            return this.distanceMetersFieldSpecified;
        }
        set {
            this.distanceMetersFieldSpecified = value;
        }
    }
    
    public byte HeartRateBpm {
        get {
            return this.heartRateBpmField;
        }
        set {
            this.heartRateBpmField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool HeartRateBpmSpecified {
        get {
            return this.heartRateBpmFieldSpecified;
        }
        set {
            this.heartRateBpmFieldSpecified = value;
        }
    }
    
    public SensorState_t SensorState {
        get {
            return this.sensorStateField;
        }
        set {
            this.sensorStateField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool SensorStateSpecified {
        get {
            return this.sensorStateFieldSpecified;
        }
        set {
            this.sensorStateFieldSpecified = value;
        }
    }
}
