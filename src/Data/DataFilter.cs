/*
 * Tests one alert against one saved filter condition. apply finds the public Alert field named by
 * fieldName through reflection, reads it as a string, and compares it with the stored filter value
 * using the operator held as an integer in fieldOperator; filterOperator exposes that same integer
 * as an enum name for serialization. Both sides are upper-cased first unless caseSensitive is set,
 * and the fieldType text picks which set of comparisons applies. A disabled or incomplete filter
 * lets every alert pass.
 */
using System;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;

namespace com.ibm.wbimonitor.addin.excel.Data
{
    [DataContract]
    public class DataFilter
    {
        [DataMember(Name = "Enabled")]
        public bool enabled;

        /// <summary>
        /// Must be the exact name of a public field of Alert; property names and differently cased
        /// names are not found by GetField, and the value then counts as missing.
        /// </summary>
        [DataMember(Name = "Filter Metric ID")]
        public string fieldName;

        /// <summary>
        /// Holds a fieldOperators value as its integer, so its meaning is tied to the enum's
        /// declaration order.
        /// </summary>
        [DataMember(Name = "Field Operator")]
        public int fieldOperator;

        /// <summary>
        /// Compared with the alert value; for like and notLike it is a pattern in which % stands
        /// for any run of characters.
        /// </summary>
        [DataMember(Name = "Filter Value")]
        public String matching;

        [DataMember(Name = "Case Sensitive")]
        public bool caseSensitive;

        /// <summary>
        /// Matched as exact text; when both values are present, only "System.String" and
        /// "System.Boolean" change the result.
        /// </summary>
        [DataMember(Name = "Field Type")]
        public string fieldType;

        /// <summary>
        /// Serialized alongside fieldOperator and backed by it: the getter returns the enum name
        /// for the stored integer, or null when it has none, and the setter parses a name and
        /// throws on an unknown one.
        /// </summary>
        [DataMember(Name = "Filter Operator")]
        public string filterOperator
        {
            get
            {
                return Enum.GetName(typeof(fieldOperators), fieldOperator);
            }
            set
            {
                fieldOperator = (int)Enum.Parse(typeof(fieldOperators), value);
            }
        }

        /// <summary>
        /// Routes the integer through its enum name, so an integer outside 0 to 11 gives a null
        /// name, which Enum.Parse rejects with an exception.
        /// </summary>
        public void setFilterOperator(int value)
        {
            filterOperator = Enum.GetName(typeof(fieldOperators), value);
        }

        /// <summary>
        /// The implicit values 0 to 11 are what fieldOperator stores, so reordering or inserting
        /// members changes the meaning of saved filters.
        /// </summary>
        public enum fieldOperators
        {
            equals,         //0
            notEquals,      //1
            lessThan,       //2
            lessThanOrEquals, //3
            greaterThan,    //4
            greaterThanOrEquals, //5
            inData,         //6
            notInData,      //7
            isNull,         //8
            notNull,        //9
            like,           //10
            notLike         //11
        }

        /// <summary>
        /// Returns true when the alert passes. Each call reads the field again by reflection and,
        /// for like and notLike, builds a new Regex.
        /// </summary>
        public bool apply(Alert alert)
        {
            Logger.MethodStart();
            Logger.Trace(" Alert Filter:" + Util.ToJsonString(this));
            // Starts as true, so a disabled filter, a missing field name or type, an unmatched
            // fieldType and any operator with no case in the chosen branch all pass the alert.
            bool result = true;
            if (this.enabled && fieldName != null && fieldType != null)
            {
                Type objType = typeof(Alert);
                string alertValue = null;
                FieldInfo field = objType.GetField(fieldName);
                if (field != null)
                {
                    // The field must hold a string; any other non-null value makes this cast
                    // throw.
                    alertValue = (string)field.GetValue(alert);
                }

                Logger.Trace(" Alert Filter: working with value:" + alertValue);
                // With a missing field, a null value or no filter value, isNull passes an empty
                // value and notNull a non-empty one; every other operator fails.
                if (alertValue != null && this.matching != null)
                {
                    string filterMatchingValue = this.matching;

                    // Both sides are upper-cased, so "Open" and "OPEN" compare equal; the stored
                    // matching text itself is left unchanged for the next call.
                    if (!caseSensitive)
                    {
                        Logger.Trace(" Upper Casing");
                        alertValue = alertValue.ToUpper();
                        filterMatchingValue = this.matching.ToUpper();
                    }
                    if (fieldType.Equals("System.String"))
                    {
                        switch (fieldOperator)
                        {
                            case (int)fieldOperators.equals:
                                result = alertValue.Equals(filterMatchingValue);
                                break;
                            case (int)fieldOperators.notEquals:
                                result = !alertValue.Equals(filterMatchingValue);
                                break;
                            // Ordering uses string.CompareTo, which is culture-sensitive; with a
                            // filter value of "M", "Lee" is lessThan and "Moore" is greaterThan.
                            case (int)fieldOperators.greaterThan:
                                result = alertValue.CompareTo(filterMatchingValue) > 0;
                                break;
                            case (int)fieldOperators.greaterThanOrEquals:
                                result = alertValue.CompareTo(filterMatchingValue) >= 0;
                                break;
                            case (int)fieldOperators.lessThan:
                                result = alertValue.CompareTo(filterMatchingValue) < 0;
                                break;
                            case (int)fieldOperators.lessThanOrEquals:
                                result = alertValue.CompareTo(filterMatchingValue) <= 0;
                                break;
                            // Substring test: "ERROR 42" is inData for "42"; an empty filter value
                            // is found at index 0, so inData passes and notInData fails for every
                            // value.
                            case (int)fieldOperators.inData:
                                result = alertValue.IndexOf(filterMatchingValue) > -1;
                                break;
                            case (int)fieldOperators.notInData:
                                result = alertValue.IndexOf(filterMatchingValue) == -1;
                                break;
                            case (int)fieldOperators.like:
                                // % is the wildcard; other characters match themselves, and the
                                // pattern must match the whole value, so "ab%" matches "ab1" but
                                // not "xab1".
                                string s = "^" + Regex.Escape(filterMatchingValue).Replace("%", ".*") + "$";
                                Logger.Trace(" Like matching with:" + s);
                                Regex r = new Regex(s);
                                Match m = r.Match(alertValue);
                                result = m.Success;
                                break;
                            case (int)fieldOperators.notLike:
                                // Builds the same whole-value pattern as like and negates the
                                // match.
                                string s1 = "^" + Regex.Escape(filterMatchingValue).Replace("%", ".*") + "$";
                                Logger.Trace(" NOT Like matching with:" + s1);
                                Regex r1 = new Regex(s1);
                                Match m1 = r1.Match(alertValue);
                                result = !m1.Success;
                                break;
                            // Here alertValue is non-null, so its length alone decides notNull and
                            // isNull.
                            case (int)fieldOperators.notNull:
                                if (alertValue.Length == 0)
                                    result = false;
                                else
                                    result = true;
                                break;
                            case (int)fieldOperators.isNull:
                                if (alertValue.Length == 0)
                                    result = true;
                                else
                                    result = false;
                                break;
                            default:
                                result = true;
                                break;
                        }
                    }
                    else if (fieldType.Equals("System.Boolean"))
                    {
                        // Booleans are compared as upper-cased text whatever caseSensitive says,
                        // so "true" equals "True"; only equals and notEquals change the result.
                        switch (fieldOperator)
                        {
                            case (int)fieldOperators.equals:
                                result = alertValue.ToUpper().Equals(filterMatchingValue.ToUpper());
                                break;
                            case (int)fieldOperators.notEquals:
                                result = !alertValue.ToUpper().Equals(filterMatchingValue.ToUpper());
                                break;
                        }
                    }
                    else if (fieldType.Equals("System.DateTime"))
                    {
                    }
                }
                else
                {
                    if (fieldOperator == (int)fieldOperators.isNull)
                    {
                        result = String.IsNullOrEmpty(alertValue);
                    }
                    else
                    {
                        result = fieldOperator == (int)fieldOperators.notNull && !String.IsNullOrEmpty(alertValue);
                    }
                }
            }
            Logger.Trace(" Result:" + result);
            Logger.MethodEnd();
            return result;
        }
    }
}
