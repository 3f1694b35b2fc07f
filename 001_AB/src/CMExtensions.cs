// 拡張メソッドの名前空間
// アイテム図鑑(CUIItemGalleryList, CItemGalleryPageElement)がusingで名指ししている。
// そこで使うTransformの拡張(SetLocalPosXなど)はTransformExtensionMethod(グローバル)にあり、
// ここに同じものを置くと呼び出しがあいまいになるので、名前空間だけを置く。
namespace CMExtensions {
}

namespace CMExtension.TransformExtension {
}
