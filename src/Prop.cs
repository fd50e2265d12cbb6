/*
 * Base class for every item: it carries the fields loaded from PropData, plus virtual hooks that
 * subclasses override for buying, installing, using, passive ticks, hits, damage taken, rebirth
 * and pre-render. getSingle builds a prop from its data ID by creating the type named in
 * data.Library through reflection and then calling SetData on it. The hooks do nothing by default,
 * and IsPurchaseExecute allows a purchase unless a subclass overrides it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Prop {
    //属性
    public int ID { set; get; }
    public string Title { set; get; }
    public string Icon { set; get; }
    public string Description { set; get; }
    public PropPrice Price { set; get; }
    public bool IsUse { set; get; }
    public string Library { set; get; }
    public object[] Params { set; get; }

    //物品载体（装备）
    public Unit ParentUnit { set; get; }

    //物品类化
    public PropCategory PropCategory { set; get; }

    //冷却时间
    public double CoolingTime { set; get; }

    // 释放时间
    public float ReleaseTime { set; get; }

    public bool IsRender { set; get; }
    public List<int> Combines { get; set; }

    public bool IsCanRelease()
    {
        // ReleaseTime 0 means never released; otherwise, with ReleaseTime 5 and CoolingTime 3, the
        // prop is ready from time 8 onward.
        if (Time.time - ReleaseTime >= CoolingTime || ReleaseTime == 0)
        {
            return true;
        }
        return false;
    }

    public static Prop getSingle(int ID) {

        PropData data = GameData.getSingleData<PropData>(ID);
        // Type.GetType returns null when the Library name cannot be resolved, and CreateInstance
        // then throws.
        Type type = Type.GetType(data.Library);
        object prop = Activator.CreateInstance(type);
        type.GetMethod("SetData").Invoke(prop, new object[] { data });

        return (Prop)prop;
    }

    public virtual void SetData( PropData data) {

        this.ID = data.ID;
        this.Title  = data.Title;
        this.Icon = data.Icon;
        this.Description = data.Description;
        this.Price = data.Price;
        this.IsUse = data.IsUse;
        this.PropCategory = (PropCategory)data.PropCategory;
        this.Params = data.Params;
        this.CoolingTime = data.CoolingTime;
        this.PropCategory = (PropCategory)data.PropCategory;
        this.Combines = data.Combines;
    }

    public virtual void BeforeRender() {    }
    public virtual void RebirthExecute() { }
    public virtual void BuyExecute() { }
    public virtual void InstallExecute() { }
    public virtual void UnInstallExecute() { }
    public virtual void UseExecute() {   }
    public virtual void PassiveExecute() {  }
    public virtual void TakeDamageExecute(Unit attacker, int hurt) {    }
    public virtual bool IsPurchaseExecute() {   return true;    }
    public virtual void HitExecute(Unit target, ref float propTimes) {  }
}
