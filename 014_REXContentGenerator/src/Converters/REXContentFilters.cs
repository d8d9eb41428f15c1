/*
 * Decides whether a catalog row's description passes a filter tree. Leaf parameter filters compare
 * one named value against a constraint using any mix of greater, less and equal flags. Logic
 * filters combine child results with AND or OR, and they nest freely because both kinds share the
 * abstract ValidateDescription. The parameter filter can also render its condition as an SQL
 * comparison fragment for a table, with case-insensitive matching for strings on request.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using REX.Common.ADO;
using REX.ContentGenerator.Families;

namespace REX.ContentGenerator.Converters
{
    /// <summary>
    /// Abstract base class for filters.
    /// </summary>
    public abstract class REXContentFilter
    {
        /// <summary>
        /// Internal method for validating of the DB description.
        /// </summary>
        /// <param name="description">The DB description.</param>
        /// <returns>
        /// True, if the description is valid, else False.
        /// </returns>
        internal abstract bool ValidateDescription(REXDescription description);
    }

    /// <summary>
    /// Filter, used for search in a database by a parameter.
    /// </summary>
    /// <seealso cref="REX.ContentGenerator.Converters.REXContentFilter" />
    public class REXContentParamFilter : REXContentFilter
    {
        /// <summary>
        /// Gets or sets a value indicating whether this filter can validate values more than <see cref="ConstraintValue"/>.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this filter validates more; otherwise, <c>false</c>.
        /// </value>
        public bool More { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this filter can validate values less than <see cref="ConstraintValue"/>.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this filter validates less; otherwise, <c>false</c>.
        /// </value>
        public bool Less { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this filter can validate values equal to <see cref="ConstraintValue"/>.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this filter validates equal; otherwise, <c>false</c>.
        /// </value>
        public bool Equal { get; set; }

        /// <summary>
        /// Gets or sets the name of the parameter, used for filtering.
        /// </summary>
        /// <value>
        /// The name of the parameter.
        /// </value>
        public string ParamName { get; set; }

        /// <summary>
        /// Gets or sets the value for filtering.
        /// </summary>
        /// <value>
        /// The value for filtering.
        /// </value>
        public Object ConstraintValue { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="REXContentParamFilter"/> class.
        /// </summary>
        public REXContentParamFilter()
        {
            // The parameterless form leaves every flag clear and the constraint null, so until
            // configured it rejects every value.
            this.ParamName = "";
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="REXContentParamFilter"/> class.
        /// </summary>
        /// <param name="paramName">Name of the parameter.</param>
        /// <param name="constraintValue">The constraint value.</param>
        /// <param name="more">if set to <c>true</c>, then filter values more than constraint value.</param>
        /// <param name="less">if set to <c>true</c>, then filter values less than constraint value.</param>
        /// <param name="equal">if set to <c>true</c>, then filter values equal to constraint value.</param>
        public REXContentParamFilter(string paramName, Object constraintValue, bool more, bool less, bool equal)
        {
            this.ParamName = paramName;
            this.ConstraintValue = constraintValue;
            this.More = more;
            this.Less = less;
            this.Equal = equal;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="REXContentParamFilter"/> class.
        /// </summary>
        /// <param name="paramName">Name of the parameter.</param>
        /// <param name="constraintValue">The constraint value.</param>
        public REXContentParamFilter(string paramName, Object constraintValue)
        {
            // The two-argument form is a plain equality test against the constraint.
            this.ParamName = paramName;
            this.ConstraintValue = constraintValue;
            this.More = false;
            this.Less = false;
            this.Equal = true;
        }


        /// <summary>
        /// Validates the value using filtering settings.
        /// </summary>
        /// <param name="val">The value for validation.</param>
        /// <returns>
        /// True, if the value is valid, else - False.
        /// </returns>
        public bool Validate(IComparable val)
        {
            // A missing value never passes, whatever the flags are.
            if(val == null)
            {
                return false;
            }
            bool res = false;
            // A constraint that isn't IComparable, including null, makes every value fail.
            IComparable c = this.ConstraintValue as IComparable;

            if (c == null)
            {
                return false;
            }
            
            // CompareTo needs both sides to be of compatible types; for example, a boxed int
            // compared with a double constraint throws ArgumentException, which this method does
            // not catch.
            int comp = val.CompareTo(c);
            // Equality is checked first, so with Equal set an exact match passes regardless of
            // More and Less.
            if (comp == 0 && this.Equal) return true;
            // All three flags accept every non-null comparable value; no flags accept nothing.
            if (this.Equal && this.More && this.Less) return true;
            if (!this.Equal && !this.More && !this.Less) return false;

            // Example: with constraint 10 and only More set, value 12 gives comp 1 and passes.
            // With only Less set, value 10 gives comp 0 and Equal is clear, so it fails.
            if (!this.More || !this.Less)
            {
                if (this.More)
                {
                    res = res || comp > 0;
                }
                if (this.Less)
                {
                    res = res || comp < 0;
                }
                return res;
                
            }
            else
            {
                return comp != 0;
            }
        }

        /// <summary>
        /// Formats the SQL select request using current settings.
        /// </summary>
        /// <param name="formatedConstraint">The formated constraint value.</param>
        /// <param name="TableName">Name of the table.</param>
        /// <param name="caseSensitive">if set to <c>true</c>, then case is sensitive.</param>
        /// <param name="typ">The data type.</param>
        /// <returns></returns>
        internal string FormatSQL(string formatedConstraint, string TableName, bool caseSensitive, EnumDataTypes typ)
        {
            // Produces a single comparison such as T.H>=100 for table T, parameter H, More and
            // Equal set, and formatted constraint 100. An empty string means no condition.
            string res = "";
            string paramName = this.ParamName;
            string constraint = formatedConstraint;
            // An empty table name leaves the column unqualified.
            if (TableName != "")
            {
                paramName = TableName + "." + paramName;
            }
            // Only string columns with case-insensitive matching are wrapped in UCase, with the
            // constraint uppercased, so both sides compare in upper case.
            if (typ == EnumDataTypes.eString && !caseSensitive)
            {
                paramName = "UCase(" + paramName.ToUpper() + ")";
                constraint = constraint.ToUpper();
            }
            // All three flags, or none, produce an empty fragment.
            if (this.Equal && this.More && this.Less)
            {
                return "";
            }

            if (!this.Equal && !this.More && !this.Less)
            {
                return "";
            }
            // Operators are appended in the order >, <, = and give >=, <=, or a single operator.
            // The constraint text is inserted exactly as given, so the caller must already have
            // formatted it.
            if (!this.More || !this.Less)
            {
                if (this.More)
                {
                    res += ">";
                }
                if (this.Less)
                {
                    res += "<";
                }
                if (this.Equal)
                {
                    res += "=";
                }
                return paramName + res + constraint;
            }
            else if (this.More && this.Less)
            {
                // Reached only with More and Less set and Equal clear, since the all-three case
                // returned earlier, so equ is empty here.
                string equ = this.Equal ? " = " : "";
                return "(" + paramName + " > " + equ + constraint + " OR " + paramName + " < " + equ + constraint + ")";
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Internal method for validating of the DB description.
        /// </summary>
        /// <param name="description">The DB description.</param>
        /// <returns>
        /// True, if the description is valid, else False.
        /// </returns>
        internal override bool ValidateDescription(REXDescription description)
        {
            // The named value is read from the description; a missing or non-comparable value
            // becomes null and fails.
            IComparable d = description.GetValue(this.ParamName) as IComparable;
            return Validate(d);
        }
    }

    /// <summary>
    /// Filter, which unites a series of filters by logical operator.
    /// </summary>
    /// <seealso cref="REX.ContentGenerator.Converters.REXContentFilter" />
    public class REXContentLogicFilter : REXContentFilter
    {
        /// <summary>
        /// Enumeration of logical operators.
        /// </summary>
        public enum ELogicOperator
        {
            /// <summary>
            /// Logical Or
            /// </summary>
            Or,
            /// <summary>
            /// Logical And
            /// </summary>
            And
        }

        /// <summary>
        /// Gets the list of filters.
        /// </summary>
        /// <value>
        /// The list of <see cref="REXContentFilter"/> s.
        /// </value>
        public List<REXContentFilter> Filters { get; private set; }

        /// <summary>
        /// Gets or sets the logic operator between filters.
        /// </summary>
        /// <value>
        /// The logic operator between filters.
        /// </value>
        public ELogicOperator LogicOperator { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="REXContentLogicFilter"/> class.
        /// </summary>
        /// <param name="logicOperator">The logic operator.</param>
        public REXContentLogicFilter(ELogicOperator logicOperator)
        {
            // Starts with no children: under And the empty list validates every row, under Or
            // none.
            this.Filters = new List<REXContentFilter>();
            this.LogicOperator = logicOperator;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="REXContentLogicFilter"/> class.
        /// </summary>
        /// <param name="logicOperator">The logic operator.</param>
        /// <param name="filters">The array of filters.</param>
        public REXContentLogicFilter(ELogicOperator logicOperator, params REXContentFilter[] filters)
        {
            this.Filters = new List<REXContentFilter>();
            // The given filters are copied into a new list in their given order.
            this.Filters.AddRange(filters);
            this.LogicOperator = logicOperator;
        }

        /// <summary>
        /// Internal method for validating of the DB description.
        /// </summary>
        /// <param name="description">The DB description.</param>
        /// <returns>
        /// True, if the description is valid, else False.
        /// </returns>
        internal override bool ValidateDescription(REXDescription description)
        {
            // The seed is the identity of the operator, true for And and false for Or, so an empty
            // list passes everything under And and nothing under Or.
            bool result = this.LogicOperator == ELogicOperator.And;
            // Every child is evaluated with no early exit. Example: And over H>=100 and W<50, for
            // a row with H 120 and W 60, gives true then false, so the row fails; under Or it
            // passes.
            foreach (REXContentFilter f in this.Filters)
            {
                bool s = f.ValidateDescription(description);
                if (this.LogicOperator == ELogicOperator.And)
                {
                    result &= s;
                }
                else
                {
                    result |= s;
                }
            }
            return result;
        }
    }
}
