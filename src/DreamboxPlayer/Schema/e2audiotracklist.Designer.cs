namespace DreamboxPlayer.Schema {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public partial class e2audiotracklist : object, System.ComponentModel.INotifyPropertyChanged {
        
        private e2audiotracklistE2audiotrack[] e2audiotrackField;

        private static System.Xml.Serialization.XmlSerializer serializer;

        public e2audiotracklist() {
            InitializeInstance(this);
        }

        [System.Xml.Serialization.XmlElementAttribute("e2audiotrack", Order=0)]
        public e2audiotracklistE2audiotrack[] e2audiotrack {
            get {
                return this.e2audiotrackField;
            }
            set {
                if ((this.e2audiotrackField != null)) {
                    if ((this.e2audiotrackField.Equals(value) != true)) {
                        this.e2audiotrackField = value;
                        this.OnPropertyChanged("e2audiotrack");
                    }
                }
                else {
                    this.e2audiotrackField = value;
                    this.OnPropertyChanged("e2audiotrack");
                }
            }
        }

        private static System.Xml.Serialization.XmlSerializer Serializer {
            get {
                if ((serializer == null)) {
                    serializer = new System.Xml.Serialization.XmlSerializer(typeof(e2audiotracklist));
                }
                return serializer;
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public virtual void OnPropertyChanged(string name) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(name));
            }
        }

        public virtual string Serialize(System.Text.Encoding encode) {
            System.IO.StreamReader sr = null;
            System.IO.MemoryStream ms = null;
            System.Xml.XmlWriter xw = null;
            try {
                ms = new System.IO.MemoryStream();
                System.Xml.XmlWriterSettings xws = new System.Xml.XmlWriterSettings();
                xws.Encoding = encode;
                xw = System.Xml.XmlWriter.Create(ms, xws);
                Serializer.Serialize(xw, this);
                ms.Seek(0, System.IO.SeekOrigin.Begin);
                sr = new System.IO.StreamReader(ms);
                return sr.ReadToEnd();
            }
            finally {
                if ((sr != null)) {
                    ((System.IDisposable)(sr)).Dispose();
                }
                if ((ms != null)) {
                    ((System.IDisposable)(ms)).Dispose();
                }
            }
        }
        
        public virtual string Serialize() {
            return this.Serialize(System.Text.Encoding.UTF8);
        }
        
        public static bool Deserialize(string xml, out e2audiotracklist obj, out System.Exception exception) {
            exception = null;
            try {
                obj = Deserialize(xml);
                return true;
            }
            catch (System.Exception ex) {
                exception = ex;
            }
            obj = null;
            return false;
        }
        
        public static bool Deserialize(string xml, out e2audiotracklist obj) {
            System.Exception exception = null;
            return Deserialize(xml, out obj, out exception);
        }
        
        public static e2audiotracklist Deserialize(string xml) {
            System.IO.StringReader sr = null;
            try {
                sr = new System.IO.StringReader(xml);
                return ((e2audiotracklist)(Serializer.Deserialize(System.Xml.XmlReader.Create(sr))));
            }
            finally {
                if ((sr != null)) {
                    ((System.IDisposable)(sr)).Dispose();
                }
            }
        }
        
        public virtual bool SaveToFile(string fileName, System.Text.Encoding encoding, out System.Exception exception) {
            exception = null;
            try {
                this.SaveToFile(fileName, encoding);
                return true;
            }
            catch (System.Exception e) {
                exception = e;
            }
            return false;
        }
        
        public virtual bool SaveToFile(string fileName, out System.Exception exception) {
            return this.SaveToFile(fileName, System.Text.Encoding.UTF8, out exception);
        }
        
        public virtual void SaveToFile(string fileName) {
            this.SaveToFile(fileName, System.Text.Encoding.UTF8);
        }
        
        public virtual void SaveToFile(string fileName, System.Text.Encoding encoding) {
            System.IO.StreamWriter sw = null;
            try {
                string xml = this.Serialize(encoding);
                sw = new System.IO.StreamWriter(fileName, false, encoding);
                sw.WriteLine(xml);
                sw.Close();
            }
            finally {
                if ((sw != null)) {
                    ((System.IDisposable)(sw)).Dispose();
                }
            }
        }
        
        public static bool LoadFromFile(string fileName, System.Text.Encoding encoding, out e2audiotracklist obj, out System.Exception exception) {
            exception = null;
            try {
                obj = LoadFromFile(fileName, encoding);
                return true;
            }
            catch (System.Exception ex) {
                exception = ex;
            }
            obj = null;
            return false;
        }
        
        public static bool LoadFromFile(string fileName, out e2audiotracklist obj, out System.Exception exception) {
            return LoadFromFile(fileName, System.Text.Encoding.UTF8, out obj, out exception);
        }
        
        public static bool LoadFromFile(string fileName, out e2audiotracklist obj) {
            System.Exception exception = null;
            return LoadFromFile(fileName, out obj, out exception);
        }
        
        public static e2audiotracklist LoadFromFile(string fileName) {
            return LoadFromFile(fileName, System.Text.Encoding.UTF8);
        }
        
        public static e2audiotracklist LoadFromFile(string fileName, System.Text.Encoding encoding) {
            System.IO.FileStream file = null;
            System.IO.StreamReader sr = null;
            try {
                file = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                sr = new System.IO.StreamReader(file, encoding);
                string xml = sr.ReadToEnd();
                sr.Close();
                file.Close();
                return Deserialize(xml);
            }
            finally {
                if ((file != null)) {
                    ((System.IDisposable)(file)).Dispose();
                }
                if ((sr != null)) {
                    ((System.IDisposable)(sr)).Dispose();
                }
            }
        }
    }
}
