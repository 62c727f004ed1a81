/*
 * Declares five JSON-serializable structs with no fields, so only their type tells them apart.
 * Each Serialize returns an empty JSON object, and each Deserialize ignores its input.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using TMPro;
using uFrame.Kernel;
using UniRx;
using uFrame.IOC;

using DG.Tweening;
using uFrame.MVVM;
using uFrame.Json;
using Microsoft.CSharp;
namespace Welravia
{
    #region Structure
    public struct FinishTriggerWarningPopupEvent : IJSonSerializable
  {
   public string Serialize() {
    JSONClass j = new JSONClass();
    return j.ToString();
   }

   public void Deserialize(string json) {
   }
  }

  /// <summary>
  /// Open commands and finish events come in matching pairs for the GDPR and policy popups; the
  /// struct bodies are identical.
  /// </summary>
  public struct OpenGDPRPopupCommand : IJSonSerializable
  {
    public string Serialize() {
    JSONClass j = new JSONClass();
    return j.ToString();
   }

   public void Deserialize(string json) {
   }
  }

  public struct FinishPolicyPopupEvent : IJSonSerializable
  {
    public string Serialize() {
    JSONClass j = new JSONClass();
    return j.ToString();
   }

   public void Deserialize(string json) {
   }
  }

  public struct OpenPolicyPopupCommand : IJSonSerializable
  {
    public string Serialize() {
    JSONClass j = new JSONClass();
    return j.ToString();
   }

   public void Deserialize(string json) {
   }
  }

  public struct FinishGDPRPopupEvent : IJSonSerializable
  {
    public string Serialize() {
    JSONClass j = new JSONClass();
    return j.ToString();
   }

   public void Deserialize(string json) {
   }
  }
  #endregion
}
