namespace DreamboxPlayer.Schema {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class e2aboutsE2aboutE2tunerinfoE2nim : object, System.ComponentModel.INotifyPropertyChanged {
        [System.Xml.Serialization.XmlElementAttribute("name", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                if ((this.nameField == null)) {
                    this.nameField = value;
                    this.OnPropertyChanged("Name");
                }
                else {
                    if ((this.nameField.Equals(value) != true)) {
                        this.nameField = value;
                        this.OnPropertyChanged("Name");
                    }
                }
            }
        }
        [System.Xml.Serialization.XmlElementAttribute("type", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 1)]
        public string NimType {
            get {
                return this.typeField;
            }
            set {
                if ((this.typeField == null)) {
                    this.typeField = value;
                    this.OnPropertyChanged("NimType");
                }
                else {
                    if ((this.typeField.Equals(value) != true)) {
                        this.typeField = value;
                        this.OnPropertyChanged("NimType");
                    }
                }
            }
        }
        
        private string nameField;
        
        private string typeField;
        
        private static System.Xml.Serialization.XmlSerializer serializer;
        
        private System.ComponentModel.PropertyChangedEventHandler PropertyChangedEvent;

        private static System.Xml.Serialization.XmlSerializer Serializer {
            get {
                if ((serializer == null)) {
                    serializer = new System.Xml.Serialization.XmlSerializer(typeof(e2aboutsE2aboutE2tunerinfoE2nim));
                }
                return serializer;
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                System.ComponentModel.PropertyChangedEventHandler current, original, combined;
                current = this.PropertyChangedEvent;
                do {
                    original = current;
                    combined = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(original, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedEvent, combined, original);
                } while ((current != original));
            }
            remove {
                System.ComponentModel.PropertyChangedEventHandler current, original, remaining;
                current = this.PropertyChangedEvent;
                do {
                    original = current;
                    remaining = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(original, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedEvent, remaining, original);
                } while ((current != original));
            }
        }
        
        public virtual void OnPropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged;
            propertyChanged = this.PropertyChangedEvent;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        public virtual string Serialize(System.Text.Encoding encoding) {
            System.Xml.XmlWriterSettings settings;
            string output;
            System.IO.StreamReader xmlSr = null;
            System.IO.MemoryStream memoryStream = null;
            try {
                memoryStream = new System.IO.MemoryStream();
                settings = new System.Xml.XmlWriterSettings();
                settings.Encoding = encoding;
                System.Xml.XmlWriter xmlTw = System.Xml.XmlWriter.Create(memoryStream, settings);
                e2aboutsE2aboutE2tunerinfoE2nim.Serializer.Serialize(xmlTw, this);
                memoryStream.Seek(0, System.IO.SeekOrigin.Begin);
                xmlSr = new System.IO.StreamReader(memoryStream);
                output = xmlSr.ReadToEnd();
            }
            finally {
                if ((xmlSr != null)) {
                    xmlSr.Dispose();
                }
                if ((memoryStream != null)) {
                    memoryStream.Dispose();
                }
            }
            return output;
        }
        
        public virtual string Serialize() {
            return this.Serialize(System.Text.Encoding.UTF8);
        }
        
        public static bool Deserialize(string xml, out e2aboutsE2aboutE2tunerinfoE2nim obj, out System.Exception exception) {
            bool success;
            exception = null;
            try {
                obj = Deserialize(xml);
                success = true;
            }
            catch (System.Exception e) {
                exception = e;
                obj = null;
                success = false;
            }
            return success;
        }
        
        public static bool Deserialize(string xml, out e2aboutsE2aboutE2tunerinfoE2nim obj) {
            System.Exception exception = null;
            return Deserialize(xml, out obj, out exception);
        }
        
        public static e2aboutsE2aboutE2tunerinfoE2nim Deserialize(string xml) {
            System.IO.StringReader strReader = null;
            e2aboutsE2aboutE2tunerinfoE2nim obj;
            try {
                strReader = new System.IO.StringReader(xml);
                System.Xml.XmlReader xmlReader = System.Xml.XmlReader.Create(strReader);
                obj = ((e2aboutsE2aboutE2tunerinfoE2nim)(e2aboutsE2aboutE2tunerinfoE2nim.Serializer.Deserialize(xmlReader)));
            }
            finally {
                if ((strReader != null)) {
                    strReader.Dispose();
                }
            }
            return obj;
        }
        
        public virtual bool SaveToFile(string fileName, System.Text.Encoding encoding, out System.Exception exception) {
            bool success;
            exception = null;
            try {
                this.SaveToFile(fileName, encoding);
                success = true;
            }
            catch (System.Exception e) {
                exception = e;
                success = false;
            }
            return success;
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
                string text = this.Serialize(encoding);
                sw = new System.IO.StreamWriter(fileName, false, encoding);
                sw.WriteLine(text);
                sw.Close();
            }
            finally {
                if ((sw != null)) {
                    sw.Dispose();
                }
            }
        }
        
        public static bool LoadFromFile(string fileName, System.Text.Encoding encoding, out e2aboutsE2aboutE2tunerinfoE2nim obj, out System.Exception exception) {
            bool success;
            exception = null;
            try {
                obj = LoadFromFile(fileName, encoding);
                success = true;
            }
            catch (System.Exception e) {
                exception = e;
                obj = null;
                success = false;
            }
            return success;
        }
        
        public static bool LoadFromFile(string fileName, out e2aboutsE2aboutE2tunerinfoE2nim obj, out System.Exception exception) {
            return LoadFromFile(fileName, System.Text.Encoding.UTF8, out obj, out exception);
        }
        
        public static bool LoadFromFile(string fileName, out e2aboutsE2aboutE2tunerinfoE2nim obj) {
            System.Exception exception = null;
            return LoadFromFile(fileName, out obj, out exception);
        }
        
        public static e2aboutsE2aboutE2tunerinfoE2nim LoadFromFile(string fileName) {
            return LoadFromFile(fileName, System.Text.Encoding.UTF8);
        }
        
        public static e2aboutsE2aboutE2tunerinfoE2nim LoadFromFile(string fileName, System.Text.Encoding encoding) {
            System.IO.FileStream file = null;
            System.IO.StreamReader sr = null;
            e2aboutsE2aboutE2tunerinfoE2nim obj;
            try {
                file = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                sr = new System.IO.StreamReader(file, encoding);
                string xml = sr.ReadToEnd();
                sr.Close();
                file.Close();
                obj = Deserialize(xml);
            }
            finally {
                if ((file != null)) {
                    file.Dispose();
                }
                if ((sr != null)) {
                    sr.Dispose();
                }
            }
            return obj;
        }

        public virtual e2aboutsE2aboutE2tunerinfoE2nim Clone() {
            return ((e2aboutsE2aboutE2tunerinfoE2nim)(this.MemberwiseClone()));
        }
    }
}
