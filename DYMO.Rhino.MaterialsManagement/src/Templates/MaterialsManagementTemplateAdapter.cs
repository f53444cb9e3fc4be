/*
 * Presents a template pack as a filterable WPF collection view for the Materials Management
 * template picker. The constructor wraps every pack template together with the current cassette,
 * builds the certification and quality-assurance sub-category lists, installs Filter on the view
 * and then selects the All category. The four Is flags feed UpdateCategories, which sets Category
 * and refreshes the view, and the two sub-category properties refresh it directly. Filter first
 * drops templates by cassette compatibility or, with that check off, drops durable-only ones, and
 * then matches Category and the chosen sub-category.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using DYMO.DLS.Runtime;
using DYMO.Rhino.Common.Interfaces;
using DYMO.WPFCommon.MVVM;
using DYMO.Rhino.Common.Templates;
using DYMO.Rhino.MaterialsManagement.Resources.LocalizationResources;

namespace DYMO.Rhino.MaterialsManagement.Templates
{
    public class MaterialsManagementTemplateAdapter : BasePropertyNotify, ITemplateAdapter
    {
        #region Private Data Members

        private readonly IDZConsumable _currentCassette;

        private ObservableCollection<string> _certCategories;
        private ObservableCollection<string> _qaCategories;

        private string _category;
        private string _certSubCategory;
        private string _qaSubCategory;

        private bool _isAll;
        private bool _isCertification;
        private bool _isQualityAssurance;
        private bool _isCustom;

        /// <summary>
        /// When false, Filter skips the cassette-compatibility test and hides durable-only
        /// templates instead.
        /// </summary>
        private readonly bool _checkCompatibility = true;
        #endregion

        #region Public Constructor

        public MaterialsManagementTemplateAdapter() { }

        public MaterialsManagementTemplateAdapter(ITemplatePack templatePack, IDZConsumable currentCassette, bool checkCompatibility = true)
            : this() {
            _currentCassette = currentCassette;
            BuildTemplates(templatePack);
            // BuildTemplates does not read this flag, and Filter is installed only after this
            // line, so assigning it here is early enough.
            _checkCompatibility = checkCompatibility;
            Templates.Filter = Filter;
            // Setting IsAll runs UpdateCategories, which sets Category to All and refreshes the
            // view with the filter now in place.
            IsAll = true;
        }
 
        #endregion

        #region Public Methods

        /// <summary>
        /// Example: with Category CertificationAndCalibration and CertSubCategory equal to the
        /// localized all-templates entry, every compatible certification template passes; with a
        /// named sub-category, only templates with exactly that SubCategory pass, and
        /// quality-assurance or custom templates fail.
        /// </summary>
        private bool Filter(object obj) {
            MaterialsManagementTemplate template = (MaterialsManagementTemplate)obj;

            if (_checkCompatibility) {
                if (!template.IsCompatibleWithCurrentCassette()) {
                    return false;
                }
            } else {
                if (template.IsDurableOnly) {
                    return false;
                }
            }

            // A null or unrecognized Category falls to default, which shows only Custom templates.
            switch (Category) {
                case "All":
                    return true;

                case "CertificationAndCalibration":
                    if (template.Category == "CertificationAndCalibration") {
                        return (CertSubCategory == MaterialsManagementLoc.AllTemplates) ? true : CertSubCategory == template.SubCategory;
                    }
                    // A template outside the selected category breaks out of the switch and is
                    // rejected by the final return false.
                    break;

                case "QualityAssurance":
                    if (template.Category == "QualityAssurance") {
                        return (QASubCategory == MaterialsManagementLoc.AllTemplates) ? true : QASubCategory == template.SubCategory;
                    }
                    break;
                default:
                    return template.Category == "Custom";
            }

            return false;
        }

        private void BuildTemplates(ITemplatePack templatePack) {
            // Each pack template is wrapped together with the cassette passed to the constructor.
            List<MaterialsManagementTemplate> items = new List<MaterialsManagementTemplate>(templatePack.Templates.Select(lt => new MaterialsManagementTemplate(lt, _currentCassette)));
            
            // The view sits over a plain List, which raises no change notifications, so the item
            // set is fixed once built.
            Templates = CollectionViewSource.GetDefaultView(items);

            // Distinct keeps first-seen order, so sub-categories appear in pack order after the
            // all-templates entry.
            IEnumerable<string> mmt = items.Where(mmt => mmt.Category == "CertificationAndCalibration").Select(mmt => mmt.SubCategory).Distinct();
            IEnumerable<string> qa = items.Where(mmt => mmt.Category == "QualityAssurance").Select(mmt => mmt.SubCategory).Distinct();

            CertCategories = new ObservableCollection<string>() { MaterialsManagementLoc.AllTemplates };
            foreach (string val in mmt) {
                CertCategories.Add(val);
            }

            QACategories = new ObservableCollection<string>() { MaterialsManagementLoc.AllTemplates };
            foreach (string val in qa) {
                QACategories.Add(val);
            }
        }

        private void UpdateCategories() {
            // Flags are checked in priority order; if none is true, Category keeps its previous
            // value but the view is still refreshed.
            if (IsAll) {
                Category = "All";
            } else if (IsCertification) {
                Category = "CertificationAndCalibration";
            } else if (IsQualityAssurance) {
                Category = "QualityAssurance";
            } else if (IsCustom) {
                Category = "Custom";
            }

            Templates.Refresh();
        }
        #endregion

        #region Public Properties
        public ObservableCollection<string> CertCategories {
            get { return _certCategories; }
            set {
                _certCategories = value;
                OnPropertyChanged("CertCategories");
            }
        }

        public ObservableCollection<string> QACategories {
            get { return _qaCategories; }
            set {
                _qaCategories = value;
                OnPropertyChanged("QACategories");
            }
        }

        public ICollectionView Templates { get; private set; }

        public string Category {
            get { return _category; }
            set {
                _category = value;
                OnPropertyChanged("Category");
            }
        }

        /// <summary>
        /// Changing a sub-category refreshes the view at once, but it only affects results while
        /// its own category is selected.
        /// </summary>
        public string CertSubCategory {
            get { return _certSubCategory; }
            set {
                _certSubCategory = value;
                OnPropertyChanged("CertSubCategory");
                Templates.Refresh();
            }
        }

        /// <summary>
        /// Plays the same role as CertSubCategory for the quality-assurance branch of Filter.
        /// </summary>
        public string QASubCategory {
            get { return _qaSubCategory; }
            set {
                _qaSubCategory = value;
                OnPropertyChanged("QASubCategory");
                Templates.Refresh();
            } 
        }

        /// <summary>
        /// Each Is setter recomputes Category, so while a higher-priority flag is still true,
        /// setting a lower one true changes nothing.
        /// </summary>
        public bool IsAll {
            get { return _isAll; }
            set {
                _isAll = value;
                OnPropertyChanged("IsAll");
                UpdateCategories();
            }
        }

        public bool IsCertification {
            get { return _isCertification; }
            set {
                _isCertification = value;
                OnPropertyChanged("IsCertification");
                UpdateCategories();
            }
        }

        public bool IsQualityAssurance {
            get { return _isQualityAssurance; }
            set {
                _isQualityAssurance = value;
                OnPropertyChanged("IsQualityAssurance");
                UpdateCategories();
            }
        }

        public bool IsCustom {
            get { return _isCustom; }
            set {
                _isCustom = value;
                OnPropertyChanged("IsCustom");
                UpdateCategories();
            }
        }

        /// <summary>
        /// Builds a fresh, unfiltered view over the pack; it uses the currentCassette argument.
        /// </summary>
        public ICollectionView getITemplateAdapter(ITemplatePack templatePack, IDZConsumable currentCassette) {
            // The foreach casts every pack item to LabelTemplate, and the adapter's own Templates
            // view and filter are left untouched.
            List<ITemplate> items = new List<ITemplate>();

            foreach (LabelTemplate template in templatePack.Templates) {
                MaterialsManagementTemplate t = new MaterialsManagementTemplate(template, currentCassette);
                items.Add(t);
            }

            return CollectionViewSource.GetDefaultView(items);
        }
        #endregion
    }
}
