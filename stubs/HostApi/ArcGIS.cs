// Stand-in for ArcGIS's geodatabase API (ESRI.ArcGIS.Geodatabase and ESRI.ArcGIS.DataSourcesGDB),
// which cannot be had on these machines. A workspace lists its datasets from a plain text listing:
// datasets.txt inside a .gdb folder, or the .mdb/.sde file itself, one "Table NAME",
// "FeatureClass NAME" or "FeatureDataset NAME" a line; a dataset inside a feature dataset is named
// "FEATUREDATASET/NAME".
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ESRI.ArcGIS.Geodatabase
{
    public enum esriDatasetType
    {
        esriDTFeatureDataset,
        esriDTFeatureClass,
        esriDTTable
    }

    public interface IDataset
    {
        string Name { get; }
        esriDatasetType Type { get; }
        /// <summary>The datasets inside this one.</summary>
        IEnumDataset Subsets { get; }
    }

    public interface IEnumDataset
    {
        void Reset();
        IDataset Next();
    }

    public interface IWorkspace
    {
        IEnumDataset get_Datasets(esriDatasetType datasetType);
    }

    public interface IWorkspaceFactory
    {
        /// <summary>Opens the workspace at a location; null when there is none.</summary>
        IWorkspace OpenFromFile(string fileName, int hWnd);
    }
}

namespace ESRI.ArcGIS.DataSourcesGDB
{
    using ESRI.ArcGIS.Geodatabase;

    /// <summary>A workspace read from a text listing of its datasets.</summary>
    internal class ListedWorkspace : IWorkspace
    {
        private class Dataset : IDataset
        {
            public ListedWorkspace Workspace;
            public string Name { get; set; }
            public esriDatasetType Type { get; set; }
            public IEnumDataset Subsets { get { return new EnumDataset(Workspace.List(Name + "/")); } }
        }

        private class EnumDataset : IEnumDataset
        {
            private readonly List<IDataset> m_Datasets;
            private int m_iNext;
            public EnumDataset(List<IDataset> datasets) { m_Datasets = datasets; }
            public void Reset() { m_iNext = 0; }
            public IDataset Next() { return m_iNext < m_Datasets.Count ? m_Datasets[m_iNext++] : null; }
        }

        private readonly string[] m_Lines;

        private ListedWorkspace(string strListing)
        {
            m_Lines = File.ReadAllLines(strListing);
        }

        internal static IWorkspace Open(string strListing)
        {
            return File.Exists(strListing) ? new ListedWorkspace(strListing) : null;
        }

        public IEnumDataset get_Datasets(esriDatasetType datasetType)
        {
            return new EnumDataset(List("").Where(d => d.Type == datasetType).ToList());
        }

        /// <summary>The datasets whose names start with the prefix and hold no further '/'.</summary>
        private List<IDataset> List(string strPrefix)
        {
            List<IDataset> datasets = new List<IDataset>();
            foreach (string[] p in m_Lines.Select(l => l.Trim().Split(new[] { ' ' }, 2)))
            {
                esriDatasetType type;
                string strName = p.Length == 2 ? p[1].Trim() : "";
                if (strName.Length > strPrefix.Length && strName.StartsWith(strPrefix) && strName.IndexOf('/', strPrefix.Length) < 0 && Enum.TryParse("esriDT" + p[0], out type))
                    datasets.Add(new Dataset { Workspace = this, Name = strName.Substring(strPrefix.Length), Type = type });
            }
            return datasets;
        }
    }

    /// <summary>File geodatabases: a .gdb folder holding datasets.txt.</summary>
    public class FileGDBWorkspaceFactoryClass : IWorkspaceFactory
    {
        public IWorkspace OpenFromFile(string fileName, int hWnd)
        {
            return ListedWorkspace.Open(Path.Combine(fileName, "datasets.txt"));
        }
    }

    /// <summary>Personal geodatabases: the .mdb file is the listing.</summary>
    public class AccessWorkspaceFactoryClass : IWorkspaceFactory
    {
        public IWorkspace OpenFromFile(string fileName, int hWnd)
        {
            return ListedWorkspace.Open(fileName);
        }
    }

    /// <summary>SDE connection files: the .sde file is the listing.</summary>
    public class SdeWorkspaceFactoryClass : IWorkspaceFactory
    {
        public IWorkspace OpenFromFile(string fileName, int hWnd)
        {
            return ListedWorkspace.Open(fileName);
        }
    }
}
