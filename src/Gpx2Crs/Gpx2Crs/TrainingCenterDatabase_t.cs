using System.Xml.Serialization;


[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.garmin.com/xmlschemas/TrainingCenterDatabase/v1")]
[System.Xml.Serialization.XmlRootAttribute("TrainingCenterDatabase", Namespace="http://www.garmin.com/xmlschemas/TrainingCenterDatabase/v1", IsNullable=false)]
public class TrainingCenterDatabase_t {
    
    private History_t historyField;
    
    private Workouts_t workoutsField;
    
    private Courses_t coursesField;
    
    private Extensions_t extensionsField;
    
    public History_t History {
        get {
            return this.historyField;
        }
        set {
            this.historyField = value;
        }
    }
    
    public Workouts_t Workouts {
        get {
            return this.workoutsField;
        }
        set {
            this.workoutsField = value;
        }
    }
    
    public Courses_t Courses {
        get {
            return this.coursesField;
        }
        set {
            this.coursesField = value;
        }
    }
    
    public Extensions_t Extensions {
        get {
            return this.extensionsField;
        }
        set {
            this.extensionsField = value;
        }
    }
}
