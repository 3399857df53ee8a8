namespace VerbNetProvider {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class VNCLASS : object, System.ComponentModel.INotifyPropertyChanged {
        
        private MEMBERSMEMBER[] mEMBERSField;
        
        private THEMROLESTHEMROLE[] tHEMROLESField;
        
        private FRAMESFRAME[] fRAMESField;
        
        private VNSUBCLASS[] sUBCLASSESField;
        
        private string idField;

        private bool fIsSelected = false;

        private bool fNeedsImport;

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("MEMBER", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public MEMBERSMEMBER[] MEMBERS {
            get {
                return this.mEMBERSField;
            }
            set {
                this.mEMBERSField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("THEMROLE", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public THEMROLESTHEMROLE[] THEMROLES {
            get {
                return this.tHEMROLESField;
            }
            set {
                this.tHEMROLESField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("FRAME", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public FRAMESFRAME[] FRAMES {
            get {
                return this.fRAMESField;
            }
            set {
                this.fRAMESField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("VNSUBCLASS", IsNullable=false)]
        public VNSUBCLASS[] SUBCLASSES {
            get {
                return this.sUBCLASSESField;
            }
            set {
                this.sUBCLASSESField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="ID")]
        public string ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }

        public bool IsSelected {
            get {
                return this.fIsSelected;
            }
            set {
                this.fIsSelected = value;
                this.OnPropertyChanged("IsSelected");
            }
        }

        public bool NeedsImport {
            get {
                return this.fNeedsImport;
            }
            set {
                this.fNeedsImport = value;
                this.OnPropertyChanged("NeedsImport");
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string prop) {
            System.ComponentModel.PropertyChangedEventHandler handler = this.PropertyChanged;
            if ((handler != null)) {
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(prop));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class MEMBERSMEMBER {
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class THEMROLESTHEMROLE {
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class FRAMESFRAME {
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="")]
    public class VNSUBCLASS {
    }
}
