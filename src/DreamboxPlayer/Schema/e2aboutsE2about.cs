namespace DreamboxPlayer.Schema {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class e2aboutsE2about : object, System.ComponentModel.INotifyPropertyChanged {
        
        private e2aboutsE2aboutE2tunerinfoE2nim[] e2tunerinfoField;
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute("e2nim", typeof(e2aboutsE2aboutE2tunerinfoE2nim), Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public e2aboutsE2aboutE2tunerinfoE2nim[] e2tunerinfo {
            get {
                return this.e2tunerinfoField;
            }
            set {
                if ((this.e2tunerinfoField != null)) {
                    if ((this.e2tunerinfoField.Equals(value) != true)) {
                        this.e2tunerinfoField = value;
                        this.OnPropertyChanged("e2tunerinfo");
                    }
                }
                else {
                    this.e2tunerinfoField = value;
                    this.OnPropertyChanged("e2tunerinfo");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        public virtual void OnPropertyChanged(string info) {
            System.ComponentModel.PropertyChangedEventHandler handler = this.PropertyChanged;
            if ((handler != null)) {
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(info));
            }
        }
    }
}
