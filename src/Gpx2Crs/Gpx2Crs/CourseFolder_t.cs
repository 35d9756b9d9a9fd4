using System.Xml.Serialization;


[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.garmin.com/xmlschemas/TrainingCenterDatabase/v1")]
public class CourseFolder_t {
    
    private CourseFolder_t[] folderField;
    
    private Course_t[] courseField;
    
    private string nameField;
    
    [System.Xml.Serialization.XmlElementAttribute("Folder")]
    public CourseFolder_t[] Folder {
        get {
            return this.folderField;
        }
        set {
            this.folderField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute("Course")]
    public Course_t[] Course {
        get {
            return this.courseField;
        }
        set {
            this.courseField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string Name {
        get {
            return this.nameField;
        }
        set {
            this.nameField = value;
        }
    }
}
