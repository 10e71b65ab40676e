/*
 * Supplies the property list that a property grid reads from an object. GetProperties wraps each
 * reflected property in a GlobalizedPropertyDescriptor, which reads its title and description from
 * a resource table once, when it is built, and passes every value read, write and reset to the
 * reflected property. The other ICustomTypeDescriptor members hand straight to TypeDescriptor's
 * default, reflection-based answers. Each GetProperties call makes a new set of descriptors, and
 * so new resource lookups.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Resources;

namespace AutoConfigTool
{
    /// <summary>
    /// Base of the objects shown in property grids: each property's title and description come
    /// from the resource named by its GlobalizedPropertyAttribute, in the table of that attribute
    /// or of the class's GlobalizedObjectAttribute. Without an attribute, or when the resource is
    /// not found, the plain property name stays.
    /// </summary>
    public class GlobalizedObject : ICustomTypeDescriptor
    {
        /// <summary>
        /// The true argument asks TypeDescriptor for the plain reflected answer without calling
        /// back into this ICustomTypeDescriptor, which would otherwise recurse.
        /// </summary>
        public AttributeCollection GetAttributes() { return TypeDescriptor.GetAttributes(this, true); }
        public string GetClassName() { return TypeDescriptor.GetClassName(this, true); }
        public string GetComponentName() { return TypeDescriptor.GetComponentName(this, true); }
        public TypeConverter GetConverter() { return TypeDescriptor.GetConverter(this, true); }
        public EventDescriptor GetDefaultEvent() { return TypeDescriptor.GetDefaultEvent(this, true); }
        public PropertyDescriptor GetDefaultProperty() { return TypeDescriptor.GetDefaultProperty(this, true); }
        public object GetEditor(Type editorBaseType) { return TypeDescriptor.GetEditor(this, editorBaseType, true); }
        public EventDescriptorCollection GetEvents() { return TypeDescriptor.GetEvents(this, true); }
        public EventDescriptorCollection GetEvents(Attribute[] attributes) { return TypeDescriptor.GetEvents(this, attributes, true); }
        /// <summary>
        /// Every descriptor acts on this object itself.
        /// </summary>
        public object GetPropertyOwner(PropertyDescriptor pd) { return this; }

        public PropertyDescriptorCollection GetProperties()
        {
            return GetProperties(null);
        }

        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            // The class-level table is read from the runtime type, so a subclass's own attribute
            // counts; without one the descriptors get an empty table.
            GlobalizedObjectAttribute table = (GlobalizedObjectAttribute)Attribute.GetCustomAttribute(GetType(), typeof(GlobalizedObjectAttribute));
            // Again true, so the reflected properties come back instead of these wrapped ones.
            PropertyDescriptorCollection baseProperties = TypeDescriptor.GetProperties(this, attributes, true);
            PropertyDescriptor[] properties = new PropertyDescriptor[baseProperties.Count];
            for (int i = 0; i < baseProperties.Count; i++)
            {
                properties[i] = new GlobalizedPropertyDescriptor(baseProperties[i], table == null ? "" : table.Table);
            }
            return new PropertyDescriptorCollection(properties);
        }

        /// <summary>
        /// Passes everything on to the reflected property but its title and description.
        /// </summary>
        private class GlobalizedPropertyDescriptor : PropertyDescriptor
        {
            private readonly PropertyDescriptor _property;
            private readonly string _displayName;
            private readonly string _description;

            public GlobalizedPropertyDescriptor(PropertyDescriptor property, string classTable)
                : base(property)
            {
                _property = property;
                _displayName = property.DisplayName;
                _description = property.Description;
                // Without this attribute the descriptor keeps the reflected title and description.
                GlobalizedPropertyAttribute attribute = (GlobalizedPropertyAttribute)property.Attributes[typeof(GlobalizedPropertyAttribute)];
                if (attribute == null)
                {
                    return;
                }
                // A property's own table wins and an empty one falls back to the class table; for
                // example Table "" with class table "A.Texts" looks up in "A.Texts".
                string table = attribute.Table != "" ? attribute.Table : classTable;
                // A null lookup leaves the reflected text, so a missing resource shows the
                // property name rather than an empty title.
                _displayName = lookUp(table, attribute.Name) ?? _displayName;
                _description = lookUp(table, attribute.Description) ?? _description;
            }

            private static string lookUp(string table, string name)
            {
                // An empty table or key means no lookup, which also covers a class without
                // GlobalizedObjectAttribute.
                if (table == "" || name == "")
                {
                    return null;
                }
                try
                {
                    // A ResourceManager is made per lookup. GetString gives null for an unknown
                    // key, and a table missing from the executing assembly throws, which the catch
                    // also turns into null.
                    return new ResourceManager(table, Assembly.GetExecutingAssembly()).GetString(name);
                }
                catch (Exception)
                {
                    return null;
                }
            }

            public override string DisplayName { get { return _displayName; } }
            public override string Description { get { return _description; } }
            /// <summary>
            /// The remaining members forward to the wrapped descriptor, so reading and editing
            /// behave as for the reflected property.
            /// </summary>
            public override Type ComponentType { get { return _property.ComponentType; } }
            public override bool IsReadOnly { get { return _property.IsReadOnly; } }
            public override Type PropertyType { get { return _property.PropertyType; } }
            public override bool CanResetValue(object component) { return _property.CanResetValue(component); }
            public override object GetValue(object component) { return _property.GetValue(component); }
            public override void ResetValue(object component) { _property.ResetValue(component); }
            public override void SetValue(object component, object value) { _property.SetValue(component, value); }
            public override bool ShouldSerializeValue(object component) { return _property.ShouldSerializeValue(component); }
        }
    }
}
