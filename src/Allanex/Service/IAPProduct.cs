/*
 * Holds a fixed copy of a Unity IAP Product's store data. The constructor reads the definition id
 * and the localized metadata (price, price string, title, description, currency code) into
 * properties that only the constructor sets. DisplayPrice returns the localized price string.
 * getProductFlagById turns a store product id into an eIAPProduct in two steps: a dictionary maps
 * the id string to an index, then a switch maps that index to an enum member.
 */
#region Imports
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
#endregion

namespace Allanex.Service
{
  #region IAPProduct

  public class IAPProduct
  {

    #region Properties
    public string Id
    {
      get;
      private set;
    }

    public decimal Price
    {
      get;
      private set;
    }
    /// <summary>
    /// 화폐 단위를 포함한 상품 가격
    /// </summary>
    /// <value>The localized price.</value>
    public string LocalizedPrice
    {
      get;
      private set;
    }
    /// <summary>
    /// 앱스토어앱 구매 팝업에 활용 
    /// </summary>
    /// <value>The display name.</value>
    public string DisplayName
    {
      get;
      private set;
    }
    
    public string Description
    {
      get;
      private set;
    }

    public string CurrencyCode
    {
      get;
      private set;
    }


    #endregion

    #region Functions
    /// <summary>
    /// Every property is set only here, so each one keeps the value the store reported when this
    /// object was built.
    /// </summary>
    public IAPProduct(Product product)
    {
      Id = product.definition.id;
      Price = product.metadata.localizedPrice;
      LocalizedPrice = product.metadata.localizedPriceString;
      DisplayName = product.metadata.localizedTitle;
      Description = product.metadata.localizedDescription;
      CurrencyCode = product.metadata.isoCurrencyCode;
    }

    void printDebugLog()
    {
    }

    #region DisplayPrice
    /// <summary>
    /// Returns LocalizedPrice as it is, which includes the currency symbol.
    /// </summary>
    public string DisplayPrice
    {
      get
      {
        string returnValue;
        
        returnValue = LocalizedPrice;
        return returnValue;
      }
    }
    #endregion

    eIAPProduct getProductFlagById(string id)
    {
      // This default is returned for a null id and for any id not in the table. The caller
      // therefore cannot tell those cases apart from a real match on the first product.
      eIAPProduct retValue = eIAPProduct.Egg_2000;

      if (id == null)
        return retValue;

      // The table is rebuilt on every call. Its capacity of 10 matches its ten entries.
      Dictionary<string, int> idToProductType = new Dictionary<string, int>(10)
      {
        {"com.wbw.candy.price2000" , 0},
        {"com.wbw.candy.price5000" , 1}, 
        {"com.wbw.candy.price10000" , 2},
        {"com.wbw.candy.price30000" , 3}, 
        {"com.wbw.candy.price50000" , 4},
        {"com.wbw.candy.price100000" , 5},
        {"com.wbw.pack.onetime.first.price5000" , 6},
        {"com.wbw.pack.onetime.first.price10000" , 7},
        {"com.wbw.pack.onetime.first.price30000" , 8},
        {"com.wbw.pack.onetime.first.price50000" , 9}
      };

      int productType = 0;
      // For example, an unknown id fails here and returns Egg_2000, while the sixth-index entry
      // goes on to the switch and yields Package_A.
      if (idToProductType.TryGetValue(id, out productType) == false)
        return retValue;

      switch (productType)
      {
        case 0:
          retValue = eIAPProduct.Egg_2000;
          break;
        case 1:
          retValue = eIAPProduct.Egg_5000;
          break;
        case 2:
          retValue = eIAPProduct.Egg_10000;
          break;
        case 3:
          retValue = eIAPProduct.Egg_30000;
          break;
        case 4:
          retValue = eIAPProduct.Egg_50000;
          break;
        case 5:
          retValue = eIAPProduct.Egg_100000;
          break;
        case 6:
          retValue = eIAPProduct.Package_A;
          break;
        case 7:
          retValue = eIAPProduct.Package_B;
          break;
        case 8:
          retValue = eIAPProduct.Package_C;
          break;
        case 9:
          retValue = eIAPProduct.Package_D;
          break;
      }

      return retValue;
    }
    #endregion
  }
    #endregion
}
