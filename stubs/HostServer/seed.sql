-- HostServer sample data. Sections: HIS back end, insurance platform, insurance center.

-- == HIS back end ==

-- == insurance platform ==

-- == insurance center ==
