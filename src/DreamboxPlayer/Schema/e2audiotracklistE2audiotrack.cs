namespace DreamboxPlayer.Schema {
    using System.Xml.Serialization;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class e2audiotracklistE2audiotrack : object, System.ComponentModel.INotifyPropertyChanged {

        private string e2audiotrackdescriptionField;

        private string e2audiotrackidField;

        private string e2audiotrackpidField;

        private string e2audiotrackactiveField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string e2audiotrackdescription {
            get {
                return this.e2audiotrackdescriptionField;
            }
            set {
                if ((this.e2audiotrackdescriptionField != null)) {
                    if ((this.e2audiotrackdescriptionField.Equals(value) != true)) {
                        this.e2audiotrackdescriptionField = value;
                        this.OnPropertyChanged("e2audiotrackdescription");
                    }
                }
                else {
                    this.e2audiotrackdescriptionField = value;
                    this.OnPropertyChanged("e2audiotrackdescription");
                }
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string e2audiotrackid {
            get {
                return this.e2audiotrackidField;
            }
            set {
                if ((this.e2audiotrackidField != null)) {
                    if ((this.e2audiotrackidField.Equals(value) != true)) {
                        this.e2audiotrackidField = value;
                        this.OnPropertyChanged("e2audiotrackid");
                    }
                }
                else {
                    this.e2audiotrackidField = value;
                    this.OnPropertyChanged("e2audiotrackid");
                }
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string e2audiotrackpid {
            get {
                return this.e2audiotrackpidField;
            }
            set {
                if ((this.e2audiotrackpidField != null)) {
                    if ((this.e2audiotrackpidField.Equals(value) != true)) {
                        this.e2audiotrackpidField = value;
                        this.OnPropertyChanged("e2audiotrackpid");
                    }
                }
                else {
                    this.e2audiotrackpidField = value;
                    this.OnPropertyChanged("e2audiotrackpid");
                }
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string e2audiotrackactive {
            get {
                return this.e2audiotrackactiveField;
            }
            set {
                if ((this.e2audiotrackactiveField != null)) {
                    if ((this.e2audiotrackactiveField.Equals(value) != true)) {
                        this.e2audiotrackactiveField = value;
                        this.OnPropertyChanged("e2audiotrackactive");
                    }
                }
                else {
                    this.e2audiotrackactiveField = value;
                    this.OnPropertyChanged("e2audiotrackactive");
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public virtual void OnPropertyChanged(string name) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(name));
            }
        }
    }
}
