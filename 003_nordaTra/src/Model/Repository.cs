/*
 * XML data model for a saved list of repository records. Each stored field is wrapped in
 * GenericValue, so its value is written as an "attribute" XML attribute on an element named after
 * the field. Repository exposes plain string properties that add or strip surrounding double
 * quotes on those wrapped values. RepositoryXml is the document root: it holds a RepositoryList,
 * which holds a RepositoryInternalList, which holds the Repository elements. It can load or save
 * itself with XmlSerializer, and building it from a list renumbers every repository's UniqueID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using System.IO;

namespace nordaTra.Model
{
    /// <summary>
    /// Wraps a single value so XmlSerializer writes it as an attribute named "attribute" on the
    /// element named by the owning property, for example a Uri element carrying the quoted URI in
    /// that attribute.
    /// </summary>
    [Serializable]
    public class GenericValue<T>
    {
        [XmlAttribute(AttributeName = "attribute")]
        public T Value { get; set; }

        public override string ToString()
        {
            return Value.ToString();
        }
    }

    [XmlRoot(ElementName = "cwNetwork--RepositoryGit_")]
    public class Repository : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void onChanged(String value)
        {
        }

        [XmlElement(IsNullable = true)]
        [XmlIgnore]
        public string Uri
        {
            get
            {
                return _Uri.Value?.Trim(new char[] { '\"' }) ?? string.Empty;
            }
            set
            {
                _Uri.Value = "\"" + value + "\"";
            }
        }

        /// <summary>
        /// Uses the same quoting scheme as Uri and is backed by _Ident.
        /// </summary>
        [XmlIgnore]
        public string Ident
        {
            get
            {
                return _Ident.Value?.Trim(new char[] { '\"' }) ?? string.Empty;
            }
            set
            {
                _Ident.Value = "\"" + value + "\"";
            }
        }

        /// <summary>
        /// Uses the same quoting scheme as Uri and is backed by _DisplayName.
        /// </summary>
        [XmlIgnore]
        public string DisplayName
        {
            get
            {
                return _DisplayName.Value?.Trim(new char[] { '\"' }) ?? string.Empty;
            }
            set
            {
                _DisplayName.Value = "\"" + value + "\"";
            }
        }
        /// <summary>
        /// Uses the same quoting scheme as Uri and is backed by _Description.
        /// </summary>
        [XmlIgnore]
        public string Description
        {
            get
            {
                return _Description.Value?.Trim(new char[] { '\"' }) ?? string.Empty;
            }
            set
            {
                _Description.Value = "\"" + value + "\"";
            }
        }
        /// <summary>
        /// Uses the same quoting scheme as Uri and is backed by _Username.
        /// </summary>
        [XmlIgnore]
        public string Username
        {
            get
            {
                return _Username.Value?.Trim(new char[] { '\"' }) ?? string.Empty;
            }
            set
            {
                _Username.Value = "\"" + value + "\"";
            }
        }
        /// <summary>
        /// Uses the same quoting scheme as Uri and is backed by _Password. It is the only property
        /// whose setter raises PropertyChanged, passing a null sender and the name "Password".
        /// </summary>
        [XmlIgnore]
        public string Password
        {
            get
            {
               return _Password.Value?.Trim(new char[] { '\"' }) ?? string.Empty;
            }
            set
            {
                 _Password.Value = "\"" + value + "\"";
                 PropertyChanged?.Invoke(null, new PropertyChangedEventArgs("Password"));
            }
        }

        /// <summary>
        /// Has no backing XML element and is ignored by the serializer, so it is never saved or
        /// loaded.
        /// </summary>
        [XmlIgnore]
        public string PasswordPlain { get; set; }

        public string GetUsernameFromUri()
        {
            Uri uriWithUsername = new Uri(this.Uri);
            return uriWithUsername.UserInfo;
        }

        /// <summary>
        /// RepositoryXml(List) overwrites this, numbering from 2.
        /// </summary>
        [XmlElement(ElementName = "UniqueID")]
        public GenericValue<int> UniqueID { get; set; } = new GenericValue<int>();


        /// <summary>
        /// These underscore-prefixed properties are what XmlSerializer actually reads and writes.
        /// Each starts with an empty value, so the quoting wrappers always find a wrapper object.
        /// _LocalPath has no unquoting wrapper.
        /// </summary>
        [XmlElement(ElementName = "Uri")]
        public GenericValue<string> _Uri { get; set; } = new GenericValue<string>() { Value = "" };

        [XmlElement(ElementName = "LocalPath")]
        public GenericValue<string> _LocalPath { get; set; } = new GenericValue<string>() { Value = "" };

        [XmlElement(ElementName = "Username")]
        public GenericValue<string> _Username { get; set; } = new GenericValue<string>() { Value = "" };

        [XmlElement(ElementName = "Password")]
        public GenericValue<string> _Password { get; set; } = new GenericValue<string>() { Value = "" };

        [XmlElement(ElementName = "DisplayName")]
        public GenericValue<string> _DisplayName { get; set; } = new GenericValue<string>() { Value = "" };

        [XmlElement(ElementName = "Description")]
        public GenericValue<string> _Description { get; set; } = new GenericValue<string>() { Value = "" };

        [XmlElement(ElementName = "Ident")]
        public GenericValue<string> _Ident { get; set; } = new GenericValue<string>() { Value = "" };

    }

    /// <summary>
    /// Size is computed from the list count on save. Its empty setter lets the serializer accept
    /// the attribute on load without storing it; for example, three repositories are written as
    /// attribute="3".
    /// </summary>
    [XmlRoot("List")]
    public class RepositoryInternalList
    {
        [XmlAttribute(AttributeName = "attribute")]
        public int Size { get { return Repositories?.Count ?? 0; } set { } }
        /// <summary>
        /// Each Repository is written as a repeated element directly under List, with no extra
        /// wrapper element.
        /// </summary>
        [XmlElement(ElementName = "cwNetwork--RepositoryGit_")]
        public List<Repository> Repositories { get; set; } = new List<Repository>();
    }


    [XmlRoot("cwNetwork--RepositoryList_")]
    public class RepositoryList
    {
        public GenericValue<int> UniqueID { get; set; }
        public RepositoryInternalList List { get; set; } = new RepositoryInternalList();
    }


    /// <summary>
    /// Document root named "Object", with fixed default Version and Generator values written ahead
    /// of the repository list.
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName = "Object")]
    public class RepositoryXml
    {
        [XmlElement]
        public GenericValue<string> Version { get; set; } = new GenericValue<string>() { Value = "111" };
        [XmlElement]
        public GenericValue<string> Generator { get; set; } = new GenericValue<string>() { Value = "OpenSceneGraph 3.3.1" };
        [XmlElement("cwNetwork--RepositoryList_")]
        public RepositoryList Repositories { get; set; } = new RepositoryList();

        public RepositoryXml() { }

        /// <summary>
        /// The list itself takes UniqueID 1, so the repositories are numbered from 2 upward; for
        /// example, three repositories get 2, 3 and 4. The caller's list and its items are changed
        /// in place and stored, not copied.
        /// </summary>
        public RepositoryXml(List<Repository> repositories)
        {
            int counter = 2;
            foreach(var repo in repositories)
            {
                repo.UniqueID = new GenericValue<int>() { Value = counter++ };
            }
            Repositories = new RepositoryList()
            {
                UniqueID = new GenericValue<int> { Value = 1 },
                List = new RepositoryInternalList()
                {
                    Repositories = repositories
                }
            };
        }

        /// <summary>
        /// Returns null if the root does not deserialize as RepositoryXml. A missing file or
        /// malformed XML throws.
        /// </summary>
        static public RepositoryXml loadFromFile(string filePath)
        {
            var serializer = new XmlSerializer(typeof(RepositoryXml));
            using (StreamReader reader = new StreamReader(filePath))
                return serializer.Deserialize(reader) as Model.RepositoryXml;
        }

        /// <summary>
        /// Passing false to StreamWriter overwrites any existing file instead of appending to it.
        /// </summary>
        public void saveToFile(string filePath)
        {
            var serializer = new XmlSerializer(typeof(RepositoryXml));
            using (StreamWriter writer = new StreamWriter(filePath, false))
            {
                serializer.Serialize(writer, this);
            }
        }
    }
}
