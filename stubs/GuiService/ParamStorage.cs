// Stand-in for the host's parameter storage: reads GROUP.NAME=value lines from a file.
using System;
using System.Collections.Generic;
using System.IO;
using Ixritra.GX.Controls;

namespace Ixritra.GX.GUIService
{
    /// <summary>Parameters read from a file of GROUP.NAME=value lines.</summary>
    public class ParamStorage : IParamStorage
    {
        private readonly Dictionary<string, string> m_Parameters = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public ParamStorage(string strFile)
        {
            foreach (string strLine in File.ReadAllLines(strFile))
            {
                int iEquals = strLine.IndexOf('=');
                if (iEquals > 0)
                    m_Parameters[strLine.Substring(0, iEquals).Trim()] = strLine.Substring(iEquals + 1).Trim();
            }
        }

        public string strGetParameter(string strGroup, string strName)
        {
            string strValue;
            return m_Parameters.TryGetValue(strGroup + "." + strName, out strValue) ? strValue : null;
        }
    }
}
