using FB;
using UnityEngine;

namespace Facebook
{
    //Can be considered the replacement for Loader.cs
    //Loader used to attach FacebookIOS.cs
    public class IOSFacebookLoader : CompiledFacebookLoader
    {
        /// <summary>
        /// Hands the base loader the IOSFacebook component, fetched through FBComponentFactory on
        /// every read.
        /// </summary>
        protected override IFacebook fb
        {
            get
            {
                //Here we attach the FacebookIOS.cs script to the gameObject
                return FBComponentFactory.GetComponent<IOSFacebook>();
            }
        }
    }
}
