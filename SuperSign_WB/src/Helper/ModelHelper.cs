/*
 * Routes a feature request to the Features class whose name equals args.Feature, and reports the
 * single supported model name.
 */
using SELSALIO.Driver.IPlugIn;
using System.Collections.Generic;
using System.Reflection;

namespace SuperSign_WB.Helper
{
  public class ModelHelper
  {
    private string ROOT_NAME;
    public ModelHelper()
    {
      this.ROOT_NAME = "SuperSign_WB.Helper.Features.";
    }

    //feature request
    public void FeatureRequest(ref CommonEventArgs args)
    {
      // If no type matches, the request is silently dropped.
      System.Type mType = System.Type.GetType("SuperSign_WB.Helper.Features." + args.Feature);
      if (mType != null)
      {
        MethodInfo mMethodInfo = mType.GetMethod("FeatureRequest", BindingFlags.Static | BindingFlags.Public | BindingFlags.FlattenHierarchy);
        // The target argument is ignored because the method is static.
        mMethodInfo.Invoke(mType, new object[] { args });
      }
    }

    public IList<string> GetModelList()
    {
      // A new list is built on each call.
      IList<string> modelList = new List<string>();
      
      List<string> tmpList = new List<string>()
      {
        "SuperSign_WB",
      };

      foreach (string tmpItem in tmpList)
      {
        modelList.Add(tmpItem);
      }


      return modelList;
    }
  }
}
