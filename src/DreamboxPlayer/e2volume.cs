namespace DreamboxPlayer {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class e2volume : object, System.ComponentModel.INotifyPropertyChanged {
        private string e2resultField;
        
        private string e2resulttextField;
        
        private string e2currentField;
        
        private string e2ismutedField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string e2result {
            get {
                return this.e2resultField;
            }
            set {
                if ((this.e2resultField != null)) {
                    if ((this.e2resultField.Equals(value) != true)) {
                        this.e2resultField = value;
                        this.OnPropertyChanged("e2result");
                    }
                }
                else {
                    this.e2resultField = value;
                    this.OnPropertyChanged("e2result");
                }
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=1)]
        public string e2resulttext {
            get {
                return this.e2resulttextField;
            }
            set {
                if ((this.e2resulttextField != null)) {
                    if ((this.e2resulttextField.Equals(value) != true)) {
                        this.e2resulttextField = value;
                        this.OnPropertyChanged("e2resulttext");
                    }
                }
                else {
                    this.e2resulttextField = value;
                    this.OnPropertyChanged("e2resulttext");
                }
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=2)]
        public string e2current {
            get {
                return this.e2currentField;
            }
            set {
                if ((this.e2currentField != null)) {
                    if ((this.e2currentField.Equals(value) != true)) {
                        this.e2currentField = value;
                        this.OnPropertyChanged("e2current");
                    }
                }
                else {
                    this.e2currentField = value;
                    this.OnPropertyChanged("e2current");
                }
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=3)]
        public string e2ismuted {
            get {
                return this.e2ismutedField;
            }
            set {
                if ((this.e2ismutedField != null)) {
                    if ((this.e2ismutedField.Equals(value) != true)) {
                        this.e2ismutedField = value;
                        this.OnPropertyChanged("e2ismuted");
                    }
                }
                else {
                    this.e2ismutedField = value;
                    this.OnPropertyChanged("e2ismuted");
                }
            }
        }
        
        private static System.Xml.Serialization.XmlSerializer serializer;
        
        private static System.Xml.Serialization.XmlSerializer Serializer {
            get {
                if ((serializer == null)) {
                    serializer = new System.Xml.Serialization.XmlSerializer(typeof(e2volume));
                }
                return serializer;
            }
        }

        private System.ComponentModel.PropertyChangedEventHandler propertyChangedHandler;
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                System.ComponentModel.PropertyChangedEventHandler handler;
                handler = propertyChangedHandler;
                System.ComponentModel.PropertyChangedEventHandler assumed;
                do  {
                    assumed = handler;
                    System.ComponentModel.PropertyChangedEventHandler combined;
                    combined = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(assumed, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref propertyChangedHandler, combined, assumed);
                }
                    while ((object.ReferenceEquals(handler, assumed) != true));
            }
            remove {
                System.ComponentModel.PropertyChangedEventHandler handler;
                handler = propertyChangedHandler;
                System.ComponentModel.PropertyChangedEventHandler assumed;
                do  {
                    assumed = handler;
                    System.ComponentModel.PropertyChangedEventHandler removed;
                    removed = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(assumed, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref propertyChangedHandler, removed, assumed);
                }
                    while ((object.ReferenceEquals(handler, assumed) != true));
            }
        }
        
        public virtual void OnPropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler handler;
            handler = propertyChangedHandler;
            if ((handler != null)) {
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        
        public virtual string Serialize(System.Text.Encoding encoding) {
            System.IO.StreamReader streamReader = null;
            System.IO.MemoryStream memoryStream = null;
            System.Xml.XmlWriter xmlWriter;
            string result;
            try {
                memoryStream = new System.IO.MemoryStream();
                System.Xml.XmlWriterSettings settings;
                settings = new System.Xml.XmlWriterSettings();
                settings.Encoding = encoding;
                xmlWriter = System.Xml.XmlWriter.Create(memoryStream, settings);
                e2volume.Serializer.Serialize(xmlWriter, this);
                memoryStream.Seek(0, System.IO.SeekOrigin.Begin);
                streamReader = new System.IO.StreamReader(memoryStream);
                result = streamReader.ReadToEnd();
            }
            finally {
                if ((streamReader != null)) {
                    streamReader.Dispose();
                }
                if ((memoryStream != null)) {
                    memoryStream.Dispose();
                }
            }
            return result;
        }

        public virtual string Serialize() {
            return this.Serialize(System.Text.Encoding.UTF8);
        }

        public static bool Deserialize(string xml, out e2volume obj, out System.Exception exception) {
            bool result;
            exception = null;
            obj = null;
            try {
                obj = e2volume.Deserialize(xml);
                result = true;
            }
            catch (System.Exception ex) {
                exception = ex;
                result = false;
            }
            return result;
        }

        public static bool Deserialize(string xml, out e2volume obj) {
            System.Exception exception = null;
            return e2volume.Deserialize(xml, out obj, out exception);
        }
        
        public static e2volume Deserialize(string xml) {
            e2volume obj = null;
            System.IO.StringReader stringReader = null;
            try {
                stringReader = new System.IO.StringReader(xml);
                obj = ((e2volume)(e2volume.Serializer.Deserialize(System.Xml.XmlReader.Create(stringReader))));
            }
            finally {
                if ((stringReader != null)) {
                    stringReader.Dispose();
                }
            }
            return obj;
        }
        
        public virtual bool SaveToFile(string fileName, System.Text.Encoding encoding, out System.Exception exception) {
            bool result;
            exception = null;
            try {
                this.SaveToFile(fileName, encoding);
                result = true;
            }
            catch (System.Exception ex) {
                exception = ex;
                result = false;
            }
            return result;
        }
        
        public virtual bool SaveToFile(string fileName, out System.Exception exception) {
            return this.SaveToFile(fileName, System.Text.Encoding.UTF8, out exception);
        }

        public virtual void SaveToFile(string fileName) {
            this.SaveToFile(fileName, System.Text.Encoding.UTF8);
        }
        
        public virtual void SaveToFile(string fileName, System.Text.Encoding encoding) {
            System.IO.StreamWriter streamWriter = null;
            try {
                string xml;
                xml = this.Serialize(encoding);
                streamWriter = new System.IO.StreamWriter(fileName, false, encoding);
                streamWriter.WriteLine(xml);
                streamWriter.Close();
            }
            finally {
                if ((streamWriter != null)) {
                    ((System.IDisposable)(streamWriter)).Dispose();
                }
            }
        }

        public static bool LoadFromFile(string fileName, System.Text.Encoding encoding, out e2volume obj, out System.Exception exception) {
            bool result;
            exception = null;
            obj = null;
            try {
                obj = e2volume.LoadFromFile(fileName, encoding);
                result = true;
            }
            catch (System.Exception ex) {
                exception = ex;
                result = false;
            }
            return result;
        }
        
        public static bool LoadFromFile(string fileName, out e2volume obj, out System.Exception exception) {
            return e2volume.LoadFromFile(fileName, System.Text.Encoding.UTF8, out obj, out exception);
        }

        public static bool LoadFromFile(string fileName, out e2volume obj) {
            System.Exception exception = null;
            return e2volume.LoadFromFile(fileName, out obj, out exception);
        }
        
        public static e2volume LoadFromFile(string fileName) {
            return e2volume.LoadFromFile(fileName, System.Text.Encoding.UTF8);
        }
        
        public static e2volume LoadFromFile(string fileName, System.Text.Encoding encoding) {
            System.IO.FileStream file = null;
            System.IO.StreamReader sr = null;
            e2volume result;
            try {
                file = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                sr = new System.IO.StreamReader(file, encoding);
                string xml;
                xml = sr.ReadToEnd();
                sr.Close();
                file.Close();
                result = e2volume.Deserialize(xml);
            }
            finally {
                if ((file != null)) {
                    ((System.IDisposable)(file)).Dispose();
                }
                if ((sr != null)) {
                    ((System.IDisposable)(sr)).Dispose();
                }
            }
            return result;
        }
        
        public virtual e2volume Clone() {
            return ((e2volume)(this.MemberwiseClone()));
        }
    }
}
