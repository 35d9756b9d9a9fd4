using System.Xml.Serialization;


[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.topografix.com/GPX/1/1")]
public class trkType {
    
    private string nameField;
    
    private string srcField;
    
    private trksegType[] trksegField;
    
    public string name {
        get {
            return this.nameField;
        }
        set {
            this.nameField = value;
        }
    }
    
    public string src {
        get {
            return this.srcField;
        }
        set {
            this.srcField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute("trkseg")]
    public trksegType[] trkseg {
        get {
            return this.trksegField;
        }
        set {
            this.trksegField = value;
        }
    }
}
