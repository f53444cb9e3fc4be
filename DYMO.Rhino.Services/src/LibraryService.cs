/*
 * Builds library folder paths under the user's roaming application data folder from resource
 * strings; each read recomputes the path and creates no folders.
 */
using System;
using System.ComponentModel.Composition;
using System.IO;
using DYMO.Prism.Common.Interfaces;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.Common.Interfaces.Services;
using DYMO.Rhino.Services.Properties;
using Environment=System.Environment;

namespace DYMO.Rhino.Services
{
	[PartCreationPolicy(CreationPolicy.Shared)]
	[Export(typeof(ILibraryService))]
	public class LibraryService : ILibraryService
	{
		[Import]
		private IRhinoUserInteractionService UserInteractionService { get; set; }

		[Import]
		private ILabelTypeService LabelTypeService { get; set; }
			
		public string ImageFileLibraryPath
		{
			get
			{
				return Path.Combine(LibraryPathRoot, Properties.Resources.ImageFiles);
			}
		}

		/// <summary>
		/// Joins the application data folder with three resource-defined segments; the image folder
		/// is one more segment below this root.
		/// </summary>
		private string LibraryPathRoot
		{
			get
			{
				string appdataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
				string libPath = Path.Combine(appdataPath, Properties.Resources.DYMO, Properties.Resources.Rhino, Properties.Resources.Library);

				return libPath;
			}
		}
	}
}
