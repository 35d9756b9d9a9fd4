using System.Xml.Serialization;


[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.garmin.com/xmlschemas/TrainingCenterDatabase/v1")]
public class HistoryFolder_t {
    
    private HistoryFolder_t[] folderField;
    
    private Run_t[] runField;
    
    private Week_t[] weekField;
    
    private string notesField;
    
    private Extensions_t extensionsField;
    
    private string nameField;
    
    [System.Xml.Serialization.XmlElementAttribute("Folder")]
    public HistoryFolder_t[] Folder {
        get {
            return this.folderField;
        }
        set {
            this.folderField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute("Run")]
    public Run_t[] Run {
        get {
            return this.runField;
        }
        set {
            this.runField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute("Week")]
    public Week_t[] Week {
        get {
            return this.weekField;
        }
        set {
            this.weekField = value;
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
    
    public Extensions_t Extensions {
        get {
            return this.extensionsField;
        }
        set {
            this.extensionsField = value;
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
