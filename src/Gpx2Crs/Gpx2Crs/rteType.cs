using System.Xml.Serialization;


[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.topografix.com/GPX/1/1")]
public class rteType {
    
    private string nameField;
    
    private string srcField;
    
    private wptType[] rteptField;
    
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
    
    [System.Xml.Serialization.XmlElementAttribute("rtept")]
    public wptType[] rtept {
        get {
            return this.rteptField;
        }
        set {
            this.rteptField = value;
        }
    }
}
