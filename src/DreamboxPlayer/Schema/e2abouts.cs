namespace DreamboxPlayer.Schema {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class e2abouts : object, System.ComponentModel.INotifyPropertyChanged {
        
        private e2aboutsE2about[] itemsField;
        
        private static System.Xml.Serialization.XmlSerializer serializer;
        
        [System.Xml.Serialization.XmlElementAttribute("e2about", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public e2aboutsE2about[] Items {
            get {
                return this.itemsField;
            }
            set {
                if ((this.itemsField != null)) {
                    if ((this.itemsField.Equals(value) != true)) {
                        this.itemsField = value;
                        this.OnPropertyChanged("Items");
                    }
                }
                else {
                    this.itemsField = value;
                    this.OnPropertyChanged("Items");
                }
            }
        }
        
        private static System.Xml.Serialization.XmlSerializer Serializer {
            get {
                if ((serializer == null)) {
                    serializer = new System.Xml.Serialization.XmlSerializer(typeof(e2abouts));
                }
                return serializer;
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        public virtual void OnPropertyChanged(string info) {
            System.ComponentModel.PropertyChangedEventHandler handler = this.PropertyChanged;
            if ((handler != null)) {
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(info));
            }
        }
        
        public virtual string Serialize(System.Text.Encoding encoding) {
            System.IO.StreamReader reader = null;
            System.IO.MemoryStream stream = null;
            try {
                stream = new System.IO.MemoryStream();
                System.Xml.XmlWriterSettings settings = new System.Xml.XmlWriterSettings();
                settings.Encoding = encoding;
                System.Xml.XmlWriter xmlWriter = System.Xml.XmlWriter.Create(stream, settings);
                Serializer.Serialize(xmlWriter, this);
                stream.Seek(0, System.IO.SeekOrigin.Begin);
                reader = new System.IO.StreamReader(stream);
                return reader.ReadToEnd();
            }
            finally {
                if ((reader != null)) {
                    reader.Dispose();
                }
                if ((stream != null)) {
                    stream.Dispose();
                }
            }
        }
        
        public virtual string Serialize() {
            return this.Serialize(System.Text.Encoding.UTF8);
        }
        
        public static bool Deserialize(string str, out e2abouts object1, out System.Exception exception) {
            exception = null;
            try {
                object1 = Deserialize(str);
                return true;
            }
            catch (System.Exception e) {
                exception = e;
            }
            object1 = null;
            return false;
        }
        
        public static bool Deserialize(string str, out e2abouts object1) {
            System.Exception exception = null;
            return Deserialize(str, out object1, out exception);
        }
        
        public static e2abouts Deserialize(string str) {
            e2abouts object1 = null;
            System.IO.StringReader reader = null;
            try {
                reader = new System.IO.StringReader(str);
                object1 = ((e2abouts)(Serializer.Deserialize(System.Xml.XmlReader.Create(reader))));
            }
            finally {
                if ((reader != null)) {
                    reader.Dispose();
                }
            }
            return object1;
        }
        
        public virtual bool SaveToFile(string path, System.Text.Encoding encoding, out System.Exception exception) {
            exception = null;
            try {
                this.SaveToFile(path, encoding);
                return true;
            }
            catch (System.Exception e) {
                exception = e;
            }
            return false;
        }
        
        public virtual bool SaveToFile(string path, out System.Exception exception) {
            return this.SaveToFile(path, System.Text.Encoding.UTF8, out exception);
        }
        
        public virtual void SaveToFile(string path) {
            this.SaveToFile(path, System.Text.Encoding.UTF8);
        }
        
        public virtual void SaveToFile(string path, System.Text.Encoding encoding) {
            System.IO.StreamWriter sw = null;
            try {
                string xml = this.Serialize(encoding);
                sw = new System.IO.StreamWriter(path, false, encoding);
                sw.WriteLine(xml);
                sw.Close();
            }
            finally {
                if ((sw != null)) {
                    sw.Dispose();
                }
            }
        }
        
        public static bool LoadFromFile(string path, System.Text.Encoding encoding, out e2abouts object1, out System.Exception exception) {
            exception = null;
            try {
                object1 = LoadFromFile(path, encoding);
                return true;
            }
            catch (System.Exception e) {
                exception = e;
            }
            object1 = null;
            return false;
        }
        
        public static bool LoadFromFile(string path, out e2abouts object1, out System.Exception exception) {
            return LoadFromFile(path, System.Text.Encoding.UTF8, out object1, out exception);
        }
        
        public static bool LoadFromFile(string path, out e2abouts object1) {
            System.Exception exception = null;
            return LoadFromFile(path, out object1, out exception);
        }
        
        public static e2abouts LoadFromFile(string path) {
            return LoadFromFile(path, System.Text.Encoding.UTF8);
        }
        
        public static e2abouts LoadFromFile(string path, System.Text.Encoding encoding) {
            System.IO.FileStream file = null;
            System.IO.StreamReader sr = null;
            try {
                file = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                sr = new System.IO.StreamReader(file, encoding);
                string xml = sr.ReadToEnd();
                sr.Close();
                file.Close();
                return Deserialize(xml);
            }
            finally {
                if ((file != null)) {
                    file.Dispose();
                }
                if ((sr != null)) {
                    sr.Dispose();
                }
            }
        }
        
        public virtual e2abouts Clone() {
            return ((e2abouts)(this.MemberwiseClone()));
        }
    }
}
