-- HostServer schema (SQLite). Sections: HIS back end, insurance platform, insurance center.

-- == HIS back end ==

-- == insurance platform ==

-- == insurance center ==
