// Stand-in for the CommandLine.Utility argument parser: -name, --name and /name, each with an
// optional value after a space, '=' or ':'.
using System.Collections.Specialized;
using System.Text.RegularExpressions;

namespace CommandLine.Utility
{
    public class Arguments
    {
        private StringDictionary m_Parameters = new StringDictionary();

        public Arguments(string[] args)
        {
            Regex parameter = new Regex(@"^(?:--|-|/)([^=:]+)(?:[=:](.*))?$");
            string waiting = null;
            foreach (string arg in args)
            {
                Match m = parameter.Match(arg);
                if (m.Success)
                {
                    m_Parameters[m.Groups[1].Value] = m.Groups[2].Success ? m.Groups[2].Value : "true";
                    waiting = m.Groups[2].Success ? null : m.Groups[1].Value;
                }
                else if (waiting != null)
                {
                    m_Parameters[waiting] = arg;
                    waiting = null;
                }
            }
        }

        /// <summary>
        /// The value of a parameter, "true" for one given without a value, null for one not given.
        /// </summary>
        public string this[string param]
        {
            get { return m_Parameters[param]; }
        }
    }
}
