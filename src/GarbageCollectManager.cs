/*
 * Every frameFreq frames, Update forces a full garbage collection.
 */
using System;
using UnityEngine;

class GarbageCollectManager: MonoBehaviour{

   public int frameFreq = 60;

   void Update (){
      if((Time.frameCount % frameFreq) == 0){
         GC.Collect();
      }
   }

}
