/*
 * Declares an empty class whose only content is an empty region.
 */
using UnityEngine;


public class TwitterController 
{ 
    #region Public Methods

    #endregion
}
