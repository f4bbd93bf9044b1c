using System.Collections;

namespace WelteVan
{
    //************************************************************************
    // This class is used to store the results of the field string processing.
    // Each Named_Field can be composed of one of the following:
    //  A name and a field value
    //  A name and a list of Named_Fields
    //  An id and a list of Named_Fields
    //
    // Name only should not be in a Named_Field
    //
    // Field is stored as a string.  Label is stored as a string.  List is
    // stored as ArrayList (a list of Named Fields)

    public class Named_Field
    {
        // Instance variables

        private bool        id_Present = false;         // Flag for id
        /// <summary>
        /// Set only by the name/field constructor or the setter; the name/list and name/id/list
        /// constructors leave it false.
        /// </summary>
        private bool        field_Present = false;      // Flag for field
        private bool        list_Present = false;       // Flag for list

        /// <summary>
        /// Never set by any constructor here, so it stays false until a caller sets it through
        /// Field_Quoted.
        /// </summary>
        private bool        field_Quoted = false;       // Flag for quoted field data

        private bool        error_Detected = false;     // Flag for error

        private string      name =    "";               // Stores name/label
        private string      id =      "";               // Stores id
        private string      field =   "";               // Stores field value

        /// <summary>
        /// Starts as an empty list, so List is not null even for a name-only or name/field entry.
        /// </summary>
        private ArrayList   list = new ArrayList();     // Stores list of Named_Fields

        // Constructors

        public Named_Field() { }                        // Default constructor

        /// <summary>
        /// Builds a name-only entry with every Present flag false, the shape the class notes say
        /// should not be kept.
        /// </summary>
        public Named_Field(string n)                    // Constructor for name only
        {
            name = n;
        }

        public Named_Field(string n, string f)          // Constructor for name/field
        {
            name =   n;
            field = f;
            field_Present = true;
        }

        public Named_Field(string n, ArrayList l)       // Constructor for name/list
        {
            name = n;
            // Keeps the caller's list reference rather than a copy, so later changes to that list
            // show up here.
            list = l;
            list_Present = true;
        }

        /// <summary>
        /// Sets both id and list flags together; field_Present stays false, so an entry never
        /// carries a field and an id at once through the constructors.
        /// </summary>
        public Named_Field(string n, string i, ArrayList l) // Constructor for name/id/list
        {
            name = n;
            id   = i;
            id_Present = true;
            list = l;
            list_Present = true;
        }

        //********************************************************************
        // Getters and setters for Named_Field

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        public bool Id_Present
        {
            get { return id_Present; }
            set { id_Present = value; }
        }

        public string Field    
        {
            get { return this.field; }
            set { this.field = value; }
        }

        public bool Field_Present
        {
            get { return field_Present; }
            set { field_Present = value; }
        }

        public ArrayList List
        {
            get { return list; }
            set { list = value; }
        }

        public bool List_Present
        {
            get { return list_Present; }
            set { list_Present = value; }
        }

        public bool Field_Quoted
        {
            get { return field_Quoted; }
            set { field_Quoted = value; }
        }

        /// <summary>
        /// No constructor sets this; it changes only through the setter.
        /// </summary>
        public bool Error_Detected
        {
            get { return error_Detected; }
            set { error_Detected = value; }
        }
    }
}
