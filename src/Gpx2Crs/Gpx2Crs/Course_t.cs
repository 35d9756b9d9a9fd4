using System.Xml.Serialization;


[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.garmin.com/xmlschemas/TrainingCenterDatabase/v1")]
public class Course_t {
    
    private string nameField;
    
    private CourseLap_t[] lapField;
    
    private Track_t[] trackField;
    
    private string notesField;
    
    private CoursePoint_t[] coursePointField;
    
    public string Name {
        get {
            return this.nameField;
        }
        set {
            this.nameField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute("Lap")]
    public CourseLap_t[] Lap {
        get {
            return this.lapField;
        }
        set {
            this.lapField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute("Track")]
    public Track_t[] Track {
        get {
            return this.trackField;
        }
        set {
            this.trackField = value;
        }
    }
    
    public string Notes {
        get {
            return this.notesField;
        }
        set {
            this.notesField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute("CoursePoint")]
    public CoursePoint_t[] CoursePoint {
        get {
            return this.coursePointField;
        }
        set {
            this.coursePointField = value;
        }
    }
}
