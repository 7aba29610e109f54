using System;
using System.Collections.Generic;
using System.Linq;

namespace JaldeMex.Automation.SoMachineBasic.Services.ProductVersionProviderService
{
    /// <summary>
    /// The product families that an installation can hold.
    /// </summary>
    public enum FamilyType
    {
        Standard,
        Secure
    }

    /// <summary>
    /// Tells which product families are deployed.
    /// </summary>
    public interface IProductVersionProvider
    {
        IEnumerable<FamilyType> GetProductVersionsDeployed();
    }

    /// <summary>
    /// Reads the deployed product families from the setting "ProductVersionsDeployed" of the
    /// running program: family names separated by commas, the main one first.
    /// </summary>
    public class ProductVersionProvider : IProductVersionProvider
    {
        /// <summary>
        /// The name of the setting.
        /// </summary>
        public const string SettingName = "ProductVersionsDeployed";

        public IEnumerable<FamilyType> GetProductVersionsDeployed()
        {
            var setting = AppContext.GetData(SettingName) as string;
            if (string.IsNullOrEmpty(setting))
            {
                return null;
            }
            return setting.Split(',').Select(name => (FamilyType)Enum.Parse(typeof(FamilyType), name.Trim())).ToList();
        }
    }
}
