/*
 * Holds the free-text properties of a project in three classes: the author, the company the
 * project is for, and the project's name and description. Each setter passes its backing field to
 * the inherited SetValue together with the property's name. The GlobalProperties constructor
 * creates one instance of each class.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties
{
    /// <summary>
    /// The user who wrote the project.
    /// </summary>
    public class UserInformations : EntityBase
    {
        /// <summary>
        /// The fields start as null, so each property reads null until it is set; nothing here
        /// checks format or length.
        /// </summary>
        private string _firstName;
        private string _lastName;
        private string _email;
        private string _phoneNumber;

        /// <summary>
        /// The name string given to SetValue matches the property name, so renaming a property
        /// means changing that literal too.
        /// </summary>
        public string FirstName
        {
            get { return this._firstName; }
            set { this.SetValue(ref this._firstName, value, "FirstName"); }
        }

        public string LastName
        {
            get { return this._lastName; }
            set { this.SetValue(ref this._lastName, value, "LastName"); }
        }

        public string Email
        {
            get { return this._email; }
            set { this.SetValue(ref this._email, value, "Email"); }
        }

        public string PhoneNumber
        {
            get { return this._phoneNumber; }
            set { this.SetValue(ref this._phoneNumber, value, "PhoneNumber"); }
        }
    }

    /// <summary>
    /// The company the project is written for.
    /// </summary>
    public class CompanyInformations : EntityBase
    {
        private string _companyName;
        private string _street;
        /// <summary>
        /// Kept as text, so a code such as 01234 keeps its leading zero and letters are accepted.
        /// </summary>
        private string _zipCode;
        private string _city;
        private string _country;
        private string _webSite;

        public string CompanyName
        {
            get { return this._companyName; }
            set { this.SetValue(ref this._companyName, value, "CompanyName"); }
        }

        public string Street
        {
            get { return this._street; }
            set { this.SetValue(ref this._street, value, "Street"); }
        }

        public string ZipCode
        {
            get { return this._zipCode; }
            set { this.SetValue(ref this._zipCode, value, "ZipCode"); }
        }

        public string City
        {
            get { return this._city; }
            set { this.SetValue(ref this._city, value, "City"); }
        }

        public string Country
        {
            get { return this._country; }
            set { this.SetValue(ref this._country, value, "Country"); }
        }

        public string WebSite
        {
            get { return this._webSite; }
            set { this.SetValue(ref this._webSite, value, "WebSite"); }
        }
    }

    /// <summary>
    /// The name and description of the project.
    /// </summary>
    public class ProjectInformations : EntityBase
    {
        /// <summary>
        /// Both start null. SoMachineBasicProject.IsDeepDirty treats null and empty alike, so any
        /// non-empty name or description makes the project count as changed from a new one.
        /// </summary>
        private string _projectName;
        private string _description;

        public string ProjectName
        {
            get { return this._projectName; }
            set { this.SetValue(ref this._projectName, value, "ProjectName"); }
        }

        public string Description
        {
            get { return this._description; }
            set { this.SetValue(ref this._description, value, "Description"); }
        }
    }
}
